/*
 * Declares a Button subclass that carries a settable IsCustom1 flag.
 */
using Xamarin.Forms;

namespace Agent2GO.Templates
{
    public class Agent2GOButton : Button
    {
        public bool IsCustom1 { get; set; }
    }
}
