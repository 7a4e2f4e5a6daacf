/*
 * One cell of a puzzle board, holding a part type, color, label, sprite name, rotation and way
 * count. ResolveName builds a short code from the type, color and rotation. The Is* methods decide
 * from the SlotPart alone whether a cell can take a part, lose its part or be rotated.
 */
using System;

namespace Assets.Models
{
    public class Slot
    {
        public string Color = "White";
        public SlotPart Type;

        public string Sprite = string.Empty;
        public string Text = string.Empty;

        public int Rotation = 0;
        public int Way = 0;

        /// <summary>
        /// The code is a type prefix, then the first letter of Color in upper case, then "-" and
        /// Rotation. For example, Receiver with "red" and 90 gives "RXR-90", and Splitter with Way
        /// 2, "blue" and 0 gives "2SPTB-0". Any part other than None needs a Color of at least one
        /// character.
        /// </summary>
        public string ResolveName()
        {
            switch (this.Type)
            {
                case SlotPart.Receiver: return "RX" + char.ToUpper(this.Color[0]) + "-" + this.Rotation;
                case SlotPart.Transmitter: return "TX" + char.ToUpper(this.Color[0]) + "-" + this.Rotation;
                case SlotPart.Changer: return "C" + char.ToUpper(this.Color[0]) + "-" + this.Rotation;
                case SlotPart.Splitter: return this.Way + "SPT" + char.ToUpper(this.Color[0]) + "-" + this.Rotation;
                case SlotPart.None: return string.Empty;
                default: return string.Empty;
            }
        }

        public bool IsInstallable()
        {
            return this.Type == SlotPart.None;
        }

        public bool IsRemovable()
        {
            switch (this.Type)
            {
                case SlotPart.Transmitter:
                case SlotPart.Receiver:
                    return false;
                default:
                    return true;
            }
        }

        public bool IsRotatable()
        {
            switch (this.Type)
            {
                case SlotPart.None:
                case SlotPart.Transmitter:
                case SlotPart.Receiver:
                    return false;
                default:
                    return true;
            }
        }

        public string GetTemplateId()
        {
            return this.Type.ToString();
        }
    }
}
