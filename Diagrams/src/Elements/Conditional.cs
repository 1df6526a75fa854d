/*
 * Models a diagram decision element that has two successors, a true branch and a false branch, and
 * draws itself as one grid cell. Setting or replacing either branch moves a SelectedChanged
 * subscription to the new successor and then raises the image-changed and modified notifications.
 * GetImage reads the selection state of predecessors and successors to colour each arrow, and
 * overlays the attached properties' image and text when the cell is large enough. The attached
 * iPropConditional also supplies the code, the variable check and the trailing field of the
 * ElementData line, which the string constructor parses back.
 */
using System;
using System.Collections.Generic;
using SdlDotNet;
using SdlDotNet.Sprites;
using System.Drawing;
using Properties;
using System.Collections;
using System.Resources;

namespace Diagrams.Elements
{
    public class Conditional : Element
    {
        /// <summary>
        /// Successor taken when the condition holds; drawn with a "V" label by DrawOutArrow.
        /// </summary>
        private Element nextTrue = null;
        /// <summary>
        /// Successor taken when the condition fails; drawn with an "F" label.
        /// </summary>
        private Element nextFalse = null;
       
        //utilizado para o código
        private Properties.iPropConditional properties = null;

        override public ElementType Type
        {
            get
            {
                return ElementType.Conditional;
            }
        }

         /// <summary>
         /// A conditional has two successors, so the single Next link of the base class is refused
         /// in both directions and callers must use NextTrue and NextFalse.
         /// </summary>
         override public Element Next
        {
            get
            {
                throw new Exception("This propery cann't be called");
            }

            set
            {
                throw new Exception("This propery cann't be called");
            }

        }

        public Element NextTrue
        { 
            get
            {
                return nextTrue;
            }

            set
            {
                // Nothing happens when the same reference is assigned again, so repeated
                // assignments raise no notifications.
                if (nextTrue != value)
                {
                    // The handler is unhooked from the old successor before the swap, so only the
                    // current successor's selection changes reach element_SelectedChanged.
                    if (nextTrue != null)
                        nextTrue.SelectedChanged -= new SelectedChangedEvent(element_SelectedChanged);

                    this.nextTrue = value;
                    
                    if (nextTrue != null)
                        nextTrue.SelectedChanged += new SelectedChangedEvent(element_SelectedChanged);

                    // GetImage draws the outgoing arrows from these references, so the image is
                    // refreshed after every real change.
                    EventImageChanged(this);
                    EventElementModified(this);
                }
            }
        }

        public Element NextFalse
        {
            get
            {
                return nextFalse;
            }

            set
            {
                if (nextFalse != value)
                {
                     if (nextFalse != null)
                        nextFalse.SelectedChanged -= new SelectedChangedEvent(element_SelectedChanged);

                    this.nextFalse = value;

                    if (nextFalse != null)
                        nextFalse.SelectedChanged += new SelectedChangedEvent(element_SelectedChanged);

                    EventImageChanged(this);
                    EventElementModified(this);
                }
            }
        }

        public bool DefaultArrow
        {
            get
            {
                // Returns false only when the true branch is set and the false branch is missing.
                // Every other combination returns true, including both branches null and both set.
                if (nextTrue != null && nextFalse == null)
                    return false;
                else
                    return true;
            }
        }

         public Properties.iPropConditional Properties
        {
            get
            {
                return properties;
            }
            set
            {
                properties = value;

                EventImageChanged(this);
                EventElementModified(this);
            }
        }

        public override string ElementData
        {
            get
            {
                // With no properties the line ends in "null". For example, a cell at grid (3,5)
                // gives "Conditional:3,5:null", and that tail is what the string constructor
                // recognises.
                if (properties != null)
                    return "Conditional:" + this.gridLocation.X + "," + this.gridLocation.Y + ":" + properties.GetPropertiesLine();
                else
                    return "Conditional:" + this.gridLocation.X + "," + this.gridLocation.Y + ":null";
            }
        }

        public override bool PropertiesDefined
        {
            get
            {
                // This is true as soon as any property object is attached; its contents are not
                // checked.
                if (properties != null)
                    return true;
                else
                    return false;
            }
        }

        public Conditional(Point position)
            : base(position)
        { }

        public Conditional(Point position, bool enabled)
            : base(position, enabled)
        { }

        /// <summary>
        /// propertyData is "null" or "type;data"; the part before the first ';' selects the
        /// property type and the part after it its data.
        /// </summary>
        public Conditional(Point position, string propertyData)
            : base(position)
        {
            // Any text other than the exact "null" is parsed.
            if (propertyData != "null")
            {
                // If the text has no ';', index 1 is out of range and the constructor throws. A
                // property object that is not an iPropConditional fails the cast.
                string[] propTypeAndData = propertyData.Split(';');

                properties = (Properties.iPropConditional)Property.GetProperty(propTypeAndData[0], propTypeAndData[1]);
            }
        }

        public override void RemoveNext(Element removeElement)
        {
            // Both checks run independently. If both branches point at removeElement, both are
            // cleared and the notifications are raised twice.
            if (nextTrue == removeElement)
            {
                nextTrue.SelectedChanged -= new SelectedChangedEvent(element_SelectedChanged);
                nextTrue = null;

                EventImageChanged(this);
                EventElementModified(this);
            }
            
            if (nextFalse == removeElement)
            {
                nextFalse.SelectedChanged -= new SelectedChangedEvent(element_SelectedChanged);
                nextFalse = null;

                EventImageChanged(this);
                EventElementModified(this);
            }
        }

        public override void UpdateNextReference(Element removeElement, Element addElement)
        {
            // The swap follows the same pattern as RemoveNext: unhook the old successor, store
            // addElement, then hook addElement so its selection changes are still observed.
            if (nextTrue == removeElement)
            {
                nextTrue.SelectedChanged -= new SelectedChangedEvent(element_SelectedChanged);
                nextTrue = addElement;
                nextTrue.SelectedChanged += new SelectedChangedEvent(element_SelectedChanged);

                EventImageChanged(this);
                EventElementModified(this);
            }

            if (nextFalse == removeElement)
            {
                nextFalse.SelectedChanged -= new SelectedChangedEvent(element_SelectedChanged);
                nextFalse = addElement;
                nextFalse.SelectedChanged += new SelectedChangedEvent(element_SelectedChanged);

                EventImageChanged(this);
                EventElementModified(this);
            }
        }

        public override Surface GetImage(SizeMode sizeMode)
        {
        
            // Body bitmaps are looked up by name in the Diagrams.ElementImages resources of this
            // assembly.
            ResourceManager rm = new ResourceManager("Diagrams.ElementImages", typeof(Conditional).Assembly);
            Size size = Diagram.GetSize(sizeMode);

            // The Violet fill matches the transparent colour that ElementSurface and
            // FloatElementSurface set on their surfaces. Parts of the cell left unpainted become
            // see-through when those sprites are drawn.
            Surface image = new Surface(size.Width, size.Height);

            image.Fill(Color.Violet);

            // The border is inset by one pixel because a rectangle of the full size would run past
            // the last row and column.
            image.DrawBox(new Rectangle(0, 0, size.Width - 1, size.Height - 1), Color.FromArgb(235, 241, 255));

            //desenha as setas de entrada
            foreach (Element prevElement in this.prev)
            {
                // While this element is selected, only the arrows shared with a selected
                // predecessor are highlighted and the others are drawn as Normal. Otherwise every
                // arrow takes this element's own status.
                if (this.status == ElementStatus.Selected)
                    if (prevElement.Selected)
                        DrawInArrow(image, ElementStatus.Selected, sizeMode, WhereIsPrev(this, prevElement));
                    else
                        DrawInArrow(image, ElementStatus.Normal, sizeMode, WhereIsPrev(this, prevElement));
                else
                    DrawInArrow(image, this.status, sizeMode, WhereIsPrev(this, prevElement));
            }

            //desenha as setas de saída
            Side side;

            // Outgoing arrows use the same colouring rule as incoming ones, applied to each branch
            // that is set.
            if (nextTrue != null)
            {
                side = WhereIsNext(this, nextTrue);

                if (this.status == ElementStatus.Selected)
                    if (nextTrue.Selected)
                        DrawOutArrow(image, ElementStatus.Selected, sizeMode, side, true);
                    else
                        DrawOutArrow(image, ElementStatus.Normal, sizeMode, side, true);
                else
                    DrawOutArrow(image, this.status, sizeMode, side, true);
            }

            if (nextFalse != null)
            {
                side = WhereIsNext(this, nextFalse);

                if (this.status == ElementStatus.Selected)
                    if (nextFalse.Selected)
                        DrawOutArrow(image, ElementStatus.Selected, sizeMode, side, false);
                    else
                        DrawOutArrow(image, ElementStatus.Normal, sizeMode, side, false);
                else
                    DrawOutArrow(image, this.status, sizeMode, side, false);
            }

            // The body is blitted after all arrows, so it covers their inner ends.
            Surface elementImage = null;

            //desenha o corpo do elemento
            switch (this.status)
            {
                case ElementStatus.Normal:
                    // The resource name is "Cond", then the size mode, then the status. For
                    // example, a selected element in Normal size loads "CondNormalSelected".
                    elementImage = new Surface(new Bitmap((Image)rm.GetObject("Cond" + sizeMode.ToString() + "Normal")));
                    break;
                case ElementStatus.Selected:
                    elementImage = new Surface(new Bitmap((Image)rm.GetObject("Cond" + sizeMode.ToString() + "Selected")));
                    break;
                case ElementStatus.Enabled:
                    elementImage = new Surface(new Bitmap((Image)rm.GetObject("Cond" + sizeMode.ToString() + "Enabled")));
                    break;
                case ElementStatus.Disabled:
                    elementImage = new Surface(new Bitmap((Image)rm.GetObject("Cond" + sizeMode.ToString() + "Disabled")));
                    break;
            }
            
            //Imagem da propriedade associada
            Surface propertySurface = null;

            // The Small size has no room for the property image, so it is skipped there.
            if (sizeMode != SizeMode.Small && properties != null)
            {
                propertySurface = properties.GetImage();

                // Outside Normal status the property image is drawn partly transparent (alpha 150)
                // so the status colouring of the body shows through.
                if (this.status != ElementStatus.Normal)
                {
                    propertySurface.AlphaBlending = true;
                    propertySurface.Alpha = 150;
                }
            }

            SdlDotNet.Font font;//fonte usada para desenhar texto
            int line;
            TextSprite text;

            switch (sizeMode)
            { 
                case SizeMode.Small:
                    // Each size mode has its own offset so that the body bitmap sits centred in
                    // the cell.
                    image.Blit(elementImage, new Point(4, 3));
                    break;
                case SizeMode.Normal:
                    image.Blit(elementImage, new Point(7, 5));

                    if (propertySurface != null)
                        image.Blit(propertySurface, new Point(26, 16));
                    break;
                case SizeMode.Big:
                    image.Blit(elementImage, new Point(11, 8));
                    if (propertySurface != null)
                    {
                        image.Blit(propertySurface, new Point(46, 15));

                        // The font is loaded from tahoma.ttf in the application's startup folder.
                        font = new SdlDotNet.Font(System.Windows.Forms.Application.StartupPath + "\\tahoma.ttf", 10);

                        // Each line of DataShown is centred on x = 60, the middle of the
                        // 120-pixel-wide Big cell, and lines are spaced 14 pixels apart. Three
                        // lines land at y 45, 59 and 73.
                        for (line = 0; line < properties.DataShown().Length; line++)
                        {
                            text = new TextSprite(properties.DataShown()[line], font, Color.Black);
                            image.Blit(text, new Point(60 - text.Width / 2, 45 + line * 14));
                        }
                    }
                    break;
            }
            
            return image;
        }

        /// <summary>
        /// Code generation is delegated to the properties, with lFalse passed through unchanged.
        /// Without properties this throws DiagramException instead of returning an empty list.
        /// </summary>
        public ArrayList GetCode(string lFalse)
        {
            if (properties != null)
                return properties.GetCode(lFalse);
            else
                throw new DiagramException("Properties is not defined");
        }

        public override Element GetClone()
        {
            Conditional newElement = new Conditional(this.gridLocation);
            newElement.status = status;
            // The predecessor list is copied into a new ArrayList, so adding to or removing from
            // the clone's list leaves the original list alone. The elements in it are shared.
            newElement.prev = new ArrayList();
            newElement.prev.AddRange(prev);
            // The branches are assigned to the fields directly, bypassing the setters, so the
            // clone does not subscribe to SelectedChanged and raises no notifications.
            newElement.nextTrue = nextTrue;
            newElement.nextFalse = nextFalse;

            // The properties are cloned through their own GetClone, so the clone never shares a
            // property object with the original.
            if (this.properties != null)
                newElement.properties = this.properties.GetClone();

            return newElement;
        }

        public override bool VariablesUsed(ArrayList variables)
        {
            // An element without properties reports that it uses none of the given variables.
            if (properties != null)
                return properties.VariablesUsed(variables);
            else return false;
        }

     
        private void DrawOutArrow(Surface s, ElementStatus status, SizeMode sizeMode, Side side, bool trueFalse)
        {
            // The arrowColors index follows the status: 0 for Normal and any unlisted status, 1
            // for Selected, 2 for Enabled and 3 for Disabled.
            Color color = arrowColors[0];

            switch (status)
            {
                case ElementStatus.Selected:
                    color = arrowColors[1];
                    break;
                case ElementStatus.Enabled:
                    color = arrowColors[2];
                    break;
                case ElementStatus.Disabled:
                    color = arrowColors[3];
                    break;
            }

            SdlDotNet.Font font = new SdlDotNet.Font(System.Windows.Forms.Application.StartupPath+"\\tahoma.ttf", 9);

            // The Big size replaces the 9-point font with a 12-point one.
            if (sizeMode == SizeMode.Big)
              font = new SdlDotNet.Font(System.Windows.Forms.Application.StartupPath + "\\tahoma.ttf", 12);

            TextSprite label;

            // The label is "V" for the true branch and "F" for the false branch.
            if (trueFalse)
                label = new TextSprite("V", font, color);
            else
                label = new TextSprite("F", font, color);

            switch (sizeMode)
            { 
                // The Small size draws only the line from the centre to the chosen edge and no
                // label. Lines are 2 pixels thick in the 40x30 cell.
                case SizeMode.Small:

                    switch (side)
                    { 
                        case Side.Left:
                          s.DrawFilledBox(new Box(0, 14, 19, 15), color);
                          break;
                        case Side.Right:
                          s.DrawFilledBox(new Box(20, 14, 39, 15), color);
                         break;
                        case Side.Top:
                          s.DrawFilledBox(new Box(19, 0, 20, 14), color);
                         break;
                        case Side.Bottom:
                          s.DrawFilledBox(new Box(19, 15, 20, 29), color);
                         break;
                    }

                    break;
                // The Normal size draws a 4-pixel line in the 80x60 cell, with the label placed
                // beside the line's outer end.
                case SizeMode.Normal:

                    switch (side)
                    { 
                        case Side.Left:
                         s.Blit(label, new Point(2, 32));
                         s.DrawFilledBox(new Box(0, 28, 39, 31), color);
                         break;
                        case Side.Right:
                         s.Blit(label, new Point(71, 32));
                         s.DrawFilledBox(new Box(40, 28, 79, 31), color);
                         break;
                        case Side.Top:
                         s.Blit(label, new Point(45, -1));
                         s.DrawFilledBox(new Box(38, 0, 41, 29), color);
                         break;
                        case Side.Bottom:
                         s.Blit(label, new Point(45, 50));
                         s.DrawFilledBox(new Box(38, 30, 41, 59), color);
                         break;
                    }

                    break;
                // The Big size draws a 6-pixel line in the 120x90 cell. The top label at y = -1
                // starts one pixel above the surface.
                case SizeMode.Big:
                    switch (side)
                    {
                        case Side.Left:
                           s.Blit(label, new Point(5, 47));
                           s.DrawFilledBox(new Box(0, 42, 59, 47), color);
                            break;
                        case Side.Right:
                           s.Blit(label, new Point(106, 47));
                           s.DrawFilledBox(new Box(60, 42, 119, 47), color);
                            break;
                        case Side.Top:
                            s.Blit(label, new Point(65, -1));
                            s.DrawFilledBox(new Box(57, 0, 62, 44), color);
                            break;
                        case Side.Bottom:
                            s.Blit(label, new Point(65, 77));
                           
                            s.DrawFilledBox(new Box(57, 45, 62, 89), color);
                            break;
                    }
                    break;
            }
        }

        private void DrawInArrow(Surface s, ElementStatus status, SizeMode sizeMode, Side side)
        {
            // The colour is picked from arrowColors exactly as in DrawOutArrow.
            Color color = arrowColors[0];

            switch (status)
            {
                case ElementStatus.Selected:
                    color = arrowColors[1];
                    break;
                case ElementStatus.Enabled:
                    color = arrowColors[2];
                    break;
                case ElementStatus.Disabled:
                    color = arrowColors[3];
                    break;
            }

            switch (sizeMode)
            { 
                // A short stub is drawn at the cell edge on each side where a stub box is given,
                // then the inherited arrowhead helper is called with a per-size position value. In
                // the Small and Normal sizes the top and bottom sides get no stub.
                case SizeMode.Small:
                    switch (side)
                    { 
                        case Side.Left:
                            s.DrawFilledBox(new Box(0, 14, 0, 15), color);
                            DrawLeftArrow(s, color, sizeMode, 3);
                            break;
                        case Side.Right:
                            s.DrawFilledBox(new Box(39, 14, 39, 15), color);
                            DrawRightArrow(s, color , sizeMode, 36);
                            break;
                        case Side.Top:
                            DrawTopArrow(s, color, sizeMode, 2);
                            break;
                        case Side.Bottom:
                            DrawBottomArrow(s, color, sizeMode, 27);
                            break;
                    }
                    break;
                case SizeMode.Normal:

                    switch (side)
                    {
                        case Side.Left:
                          s.DrawFilledBox(new Box(0, 28, 1, 31), color);
                          DrawLeftArrow(s, color, sizeMode, 6);
                          break;
                        case Side.Right:
                          s.DrawFilledBox(new Box(78, 28, 79, 31), color);
                          DrawRightArrow(s, color, sizeMode, 73);
                          break;
                        case Side.Top:
                          DrawTopArrow(s, color, sizeMode, 4);
                          break;
                        case Side.Bottom:
                          DrawBottomArrow(s, color, sizeMode, 55);
                          break;
                    }
                    break;
                case SizeMode.Big:

                    switch (side)
                    { 
                        case Side.Left:
                            s.DrawFilledBox(new Box(0, 42, 3, 47), color);
                            DrawLeftArrow(s, color, sizeMode, 10);
                            break;
                        case Side.Right:
                            s.DrawFilledBox(new Box(116, 42, 119, 47), color);
                            DrawRightArrow(s, color, sizeMode, 109);
                            break;
                        case Side.Top:
                            // In the Big size the top and bottom stubs are a single pixel row at
                            // the edge, 6 pixels wide like the Big lines.
                            s.DrawFilledBox(new Box(57, 0, 62, 0), color);
                            DrawTopArrow(s, color, sizeMode, 7);
                            break;
                        case Side.Bottom:
                            s.DrawFilledBox(new Box(57, 89, 62, 89), color);
                            DrawBottomArrow(s, color, sizeMode, 82);
                            break;
                    }

                    break;
            }
        }
    }
}
