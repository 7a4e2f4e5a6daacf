/*
 * Builds preset slots: an empty None cell, or a transmitter or receiver with a given label and
 * color.
 */
using System;

namespace Assets.Models
{
    public class SlotFactory
    {
        public static Slot CreateEmpty()
        {
            return new Slot()
            {
                Color = "White",
                Text = string.Empty,
                Type = SlotPart.None,
                Way = 0
            };
        }

        /// <summary>
        /// Rotation and Way keep the Slot default of 0, and by Slot's rules the result can be
        /// neither removed nor rotated.
        /// </summary>
        public static Slot CreateTransmitter(string name, string color, int amplifier)
        {
            return new Slot()
            {
                Color = color,
                Text = name,
                Type = SlotPart.Transmitter,
            };
        }

        public static Slot CreateReceiver(string name, string color, int amplifier)
        {
            return new Slot()
            {
                Color = color,
                Text = name,
                Type = SlotPart.Receiver,
            };
        }
    }
}
