/*
 * Registers a renderer for Agent2GOMap that adds nothing to the Xamarin.Forms Android map
 * renderer.
 */
using Xamarin.Forms;
using Xamarin.Forms.Maps.Android;
using Xamarin.Forms.Platform.Android;
using Agent2GO.Droid.Renderers;

[assembly: ExportRenderer(typeof(Agent2GO.Map.Agent2GOMap), typeof(Agent2GoMapRenderer))]
namespace Agent2GO.Droid.Renderers
{
    public class Agent2GoMapRenderer : MapRenderer
    {
    }
}
