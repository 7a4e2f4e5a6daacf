/*
 * Message listing slots with their board positions; Items starts as an empty list so callers can
 * add to it directly.
 */
using Assets.Models;
using System.Collections.Generic;

namespace Assets.Messages
{
    public class LoadCircuitMessage
    {
        public IList<SlotPosition> Items { get; set; }

        public LoadCircuitMessage()
        {
            this.Items = new List<SlotPosition>();
        }
    }
}
