namespace JaldeMex.Automation.SoMachineBasic.Entities.Display
{
    /// <summary>
    /// A saved element of a display page: its kind, name and place on the screen.
    /// </summary>
    public class KP_Element
    {
        public string Type { get; set; }

        public string Name { get; set; }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public KP_Element Clone()
        {
            return (KP_Element)MemberwiseClone();
        }
    }
}
