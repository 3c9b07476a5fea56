/*
 * Defines a sealed attribute that carries an optional display name, a ButtonMode and a
 * ButtonSpacing, each readable only through a getter. Each constructor sets some subset of the
 * three, and whatever it omits keeps its default: name stays null, mode stays AlwaysClickable and
 * spacing stays None. There are no setters, so the values are fixed once the attribute is built.
 */
using System;


namespace SrpEngine.EasyButtons
{
    public sealed class ButtonAttribute : System.Attribute
    {
        private string name;
        private ButtonMode mode = ButtonMode.AlwaysClickable;
        private ButtonSpacing spacing = ButtonSpacing.None;

        public string Name
        {
            get { return name; }
        }
        public ButtonMode Mode
        {
            get { return mode; }
        }
        public ButtonSpacing Spacing
        {
            get { return spacing; }
        }

        public ButtonAttribute() { }
        public ButtonAttribute(string name)
        {
            this.name = name;
        }
        public ButtonAttribute(ButtonMode mode)
        {
            this.mode = mode;
        }
        public ButtonAttribute(ButtonSpacing spacing)
        {
            this.spacing = spacing;
        }
        public ButtonAttribute(string name, ButtonMode mode)
        {
            this.name = name;
            this.mode = mode;
        }
        public ButtonAttribute(string name, ButtonSpacing spacing)
        {
            this.name = name;
            this.spacing = spacing;
        }
        public ButtonAttribute(string name, ButtonMode mode, ButtonSpacing spacing)
        {
            this.name = name;
            this.mode = mode;
            this.spacing = spacing;
        }
    }
}
