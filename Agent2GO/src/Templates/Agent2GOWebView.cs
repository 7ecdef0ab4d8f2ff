/*
 * Declares a WebView subclass that adds no members of its own.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;

namespace Agent2GO.Templates
{
    public class Agent2GOWebView : WebView
    {
    }
}
