/*
 * Pairs a Slot with its 2D board position, as carried in LoadCircuitMessage.Items.
 */
using UnityEngine;

namespace Assets.Models
{
    public class SlotPosition
    {
        public Slot Slot { get; set; }
        public Vector2 Postion { get;set;}
    }
}
