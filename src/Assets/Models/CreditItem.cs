/*
 * Entries for a credits list, each with display text and a Type string that the two factory
 * methods set to "Heading" or "Item".
 */
using System;

namespace Assets.Models
{
    public class CreditItem
    {
        public string Text { get; set; }
        public string Type { get; set; }

        public static CreditItem Heading(string text)
        {
            return new CreditItem() { Text = text, Type = "Heading" };
        }

        public static CreditItem Item(string text)
        {
            return new CreditItem() { Text = text, Type = "Item" };
        }
    }
}
