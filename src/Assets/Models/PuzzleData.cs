/*
 * Puzzle description with an Id, a Name and the puzzle's slots, whose list starts empty.
 */
using System.Collections.Generic;

namespace Assets.Models
{
    public class PuzzleData
    {
        public string Id { get;set;}
        public string Name { get; set; }
        public IList<Slot> Slots { get; set; }

        public PuzzleData()
        {
            this.Slots = new List<Slot>();
        }
    }
}
