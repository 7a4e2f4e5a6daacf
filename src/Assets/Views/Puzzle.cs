/*
 * Runs a circuit puzzle on a grid of slots. The player selects a slot, installs changers or
 * splitters from limited stock counters, and can remove or rotate parts. Every edit is followed by
 * ItemModified notifications on Slots so that bound views refresh. Transmittion switches to the
 * Test state and publishes LoadCircuit with each placed part and its on-screen position.
 * OnLoadCircuit traces signals from the transmitters and publishes CircuitComplete.
 * OnCircuitComplete either returns to Build or unlocks solutionCode and goes back; Initialize
 * subscribes both handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Messages;
using Assets.Models;
using Assets.Services;
using MarkLight;
using MarkLight.Views.UI;

namespace Assets.Views
{
    /// <summary>
    /// SetState maps Build to content view 0 with tools enabled, and Test to content view 1 with
    /// tools disabled.
    /// </summary>
    public enum PuzzleState
    {
        Build,
        Test
    } 

    public class PuzzleView : View
    {
#pragma warning disable 649
        public ViewSwitcher ContentViewSwitcher;

        /// <summary>
        /// Its presented list items supply the world position of each slot when Transmittion builds
        /// the circuit message.
        /// </summary>
        public List SlotList;

        /// <summary>
        /// Grid model; after changing a slot's field, call ItemModified with that field's name or
        /// bound views keep showing the old value.
        /// </summary>
        public ObservableList<Slot> Slots;
#pragma warning restore 649

        /// <summary>
        /// The last selected slot; every editing action works on it and does nothing while it is
        /// null.
        /// </summary>
        private Slot _slot;

        private PuzzleState _state;

        /// <summary>
        /// Stock counters: installing a part decrements the matching one, removing it increments
        /// it, and HasPartLeft requires it to be above zero.
        /// </summary>
        public _int RedChangerCount;

        public _int YellowChangerCount;

        public _int BlueChangerCount;

        public _int TwoWaySplitterCount;

        public _int ThreeWaySplitterCount;

        public _bool EnableTools;

        public UnityEngine.GameObject temp;

		/// <summary>
		/// Passed to GameManager.UnlockCode when a test run succeeds.
		/// </summary>
		public string solutionCode = "puzzle";

        /// <summary>
        /// Takes a template slot describing the wanted part. Colours other than red, yellow and
        /// blue, ways other than 2 or 3, and every other part type return false, so the install is
        /// refused; for example, a "green" changer yields false.
        /// </summary>
        private bool HasPartLeft(Slot slot)
        {
            switch (slot.Type)
            {
                case SlotPart.Changer:
                    switch (slot.Color)
                    {
                        case "red":
                            return RedChangerCount.Value > 0;
                        case "yellow":
                            return YellowChangerCount.Value > 0;
                        case "blue":
                            return BlueChangerCount.Value > 0;
                    }
                    break;
                case SlotPart.Splitter:
                    switch (slot.Way)
                    {
                        case 2:
                            return TwoWaySplitterCount.Value > 0; 
                        case 3:
                            return ThreeWaySplitterCount.Value > 0;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Deselection events leave _slot unchanged, so it keeps pointing at the last selected
        /// slot.
        /// </summary>
        public void SlotSelected(ItemSelectionActionData itemSelectData)
        {
            if (itemSelectData.IsSelected)
            {
                _slot = itemSelectData.Item as Slot;
            }
        }

        public void SetState(PuzzleState state)
        {
            _state = state;
            switch(state)
            {
                case PuzzleState.Build:
                    ContentViewSwitcher.SwitchTo(0, true);
                    EnableTools.Value = true;
                    break;
                case PuzzleState.Test:
                    ContentViewSwitcher.SwitchTo(1, true);
                    EnableTools.Value = false;
                    break;
            }
        }

        /// <summary>
        /// Returns a changer or splitter to its stock counter and then resets the slot to an empty,
        /// unrotated one. Other removable types are cleared without any counter change.
        /// </summary>
        public void Remove()
        {
            if (_slot != null && _slot.IsRemovable())
            { 
                switch (_slot.Type)
                {
                    case SlotPart.Splitter:
                        switch (_slot.Way)
                        {
                            case 2:
                                TwoWaySplitterCount.Value += 1;
                                break;
                            case 3:
                                ThreeWaySplitterCount.Value += 1;
                                break;
                        }
                        break;
                    case SlotPart.Changer:
                        switch (_slot.Color)
                        {
                            case "blue":
                                BlueChangerCount.Value += 1;
                                break;
                            case "red":
                                RedChangerCount.Value += 1;
                                break;
                            case "yellow":
                                YellowChangerCount.Value += 1;
                                break;
                        }
                        break;
                }

                _slot.Type = SlotPart.None;
                _slot.Color = "White";
                _slot.Text = _slot.ResolveName();
                _slot.Rotation = 0;
                _slot.Sprite = string.Empty;

                Slots.ItemModified(_slot, "Way");
                Slots.ItemModified(_slot, "Type");
                Slots.ItemModified(_slot, "Text");
                Slots.ItemModified(_slot, "Color");
                Slots.ItemModified(_slot, "Rotation");
                Slots.ItemModified(_slot, "Sprite");
            }
        }

        /// <summary>
        /// Stock is checked with a template slot before the selected slot is touched, and the
        /// counter is decremented only after the slot has been changed.
        /// </summary>
        private void AddChanger(string color)
        {
            if (_slot != null && _slot.IsInstallable() && HasPartLeft(new Slot { Type = SlotPart.Changer, Color = color }))
            {
                _slot.Type = SlotPart.Changer;
                _slot.Color = color;
                _slot.Text = _slot.ResolveName();
                switch(_slot.Color)
                {
                    case "blue":
                        BlueChangerCount.Value -= 1;
                        break;
                    case "red":
                        RedChangerCount.Value -= 1;
                        break;
                    case "yellow":
                        YellowChangerCount.Value -= 1;
                        break;
                }

                Slots.ItemModified(_slot, "Type");
                Slots.ItemModified(_slot, "Color");
                Slots.ItemModified(_slot, "Text");
            }
        }

        /// <summary>
        /// Splitters are set to black, and their sprite path follows the current rotation; for
        /// example, rotation 45 gives "Assets/C-45".
        /// </summary>
        private void AddSpliter(int ways)
        {
            if (_slot != null && _slot.IsInstallable() && HasPartLeft(new Slot { Type = SlotPart.Splitter, Way = ways}))
            {
                _slot.Type = SlotPart.Splitter;
                _slot.Color = "black";
                _slot.Way = ways;
                _slot.Text = _slot.ResolveName();
                _slot.Sprite = "Assets/C-" + _slot.Rotation;

                switch (_slot.Way)
                {
                    case 2:
                        TwoWaySplitterCount.Value -= 1;
                        break;
                    case 3:
                        ThreeWaySplitterCount.Value -= 1;
                        break;
                }

                Slots.ItemModified(_slot, "Way");
                Slots.ItemModified(_slot, "Type");
                Slots.ItemModified(_slot, "Color");
                Slots.ItemModified(_slot, "Text");
                Slots.ItemModified(_slot, "Sprite");
            }
        }

        /// <summary>
        /// Thin wrappers that pass a fixed colour or way count to AddChanger and AddSpliter.
        /// </summary>
        public void AddBlueChanger()
        {
            AddChanger("blue");
        }

        public void AddRedChanger()
        {
            AddChanger("red");
        }

        public void AddYellowChanger()
        {
            AddChanger("yellow");
        }

        public void AddTwoWaySplitter()
        {
            AddSpliter(2);
        }

        public void AddThreeWaySplitter()
        {
            AddSpliter(3);
        }

        /// <summary>
        /// The Test state is set first so tools are disabled during the run. Only presented items
        /// holding a slot with a part are sent, and each is paired with its list item's transform
        /// position.
        /// </summary>
        public void Transmittion()
        {
            SetState(PuzzleState.Test);
            var message = new LoadCircuitMessage
            {
                Items = SlotList
                    .PresentedListItems
                    .Where(y => y.Item != null && ((Slot)y.Item.Value).Type != SlotPart.None)
                    .Select(x => new SlotPosition
                    {
                        Slot = x.Item.Value as Slot,
                        Postion = x.transform.position
                    }).ToList()
            };
            EventAggregator.Publish("LoadCircuit", message);
        }

        /// <summary>
        /// The set of left part/heading pairs is shared by all transmitters, so a pair traced from
        /// one transmitter is never traced again from another, even in a different colour. With no
        /// receivers, All yields true, so the run succeeds.
        /// </summary>
        private void OnLoadCircuit(LoadCircuitMessage message)
        {
            // Each transmitter sends its colour along its rotation. The run succeeds when every
            // receiver is reached in its own colour.
            var left = new HashSet<Tuple<SlotPosition, int>>();
            // Receivers hit by a signal of their own colour.
            var reached = new HashSet<Slot>();
            foreach(var slotItem in message.Items)
            {
                if (slotItem.Slot.Type == SlotPart.Transmitter)
                    Trace(message.Items, slotItem, slotItem.Slot.Color, slotItem.Slot.Rotation, left, reached);
            }
            EventAggregator.Publish("CircuitComplete", new CircuitCompleteMessage
            {
                Successed = message.Items.All(x => x.Slot.Type != SlotPart.Receiver || reached.Contains(x.Slot))
            });
        }

        /// <summary>
        /// Sends a signal from a part along a heading in degrees (0 is +x, 90 is +y) to the nearest
        /// part ahead on that line. A part left twice in the same heading would loop, so the signal
        /// ends there.
        /// </summary>
        private void Trace(IList<SlotPosition> items, SlotPosition from, string color, int heading, HashSet<Tuple<SlotPosition, int>> left, HashSet<Slot> reached)
        {
            // Normalises headings such as 45 + 90 * 3 = 315 or 405 → 45, so that equal directions
            // produce the same key in left.
            heading %= 360;
            // Add returns false for a part already left in this heading, which ends a loop.
            if (!left.Add(Tuple.Create(from, heading)))
                return;
            // Unit direction vector of the heading.
            double radians = heading * Math.PI / 180, dx = Math.Cos(radians), dy = Math.Sin(radians);
            // Ahead is the distance along the heading and Aside the perpendicular offset. Only
            // parts ahead by more than 0.01 and within 0.01 of the line qualify, and the nearest
            // wins. Example: from (0,0) at heading 90, (0,3) gives Ahead 3, Aside 0 and qualifies;
            // (1,3) gives Aside -1 and is skipped. The tolerance also absorbs Math.Cos(90°) not
            // being exactly zero, and it excludes the source itself.
            var next = items
                .Select(x => new { Part = x, Ahead = (x.Postion.x - from.Postion.x) * dx + (x.Postion.y - from.Postion.y) * dy,
                    Aside = (x.Postion.y - from.Postion.y) * dx - (x.Postion.x - from.Postion.x) * dy })
                .Where(x => x.Ahead > 0.01 && Math.Abs(x.Aside) < 0.01)
                .OrderBy(x => x.Ahead)
                .Select(x => x.Part)
                .FirstOrDefault();
            // Nothing lies on the line, so the signal is lost.
            if (next == null)
                return;
            // A changer re-emits in its own colour along its own rotation. A splitter emits the
            // incoming colour Way times, 90 degrees apart, starting at its rotation; rotation 45
            // with Way 3 gives 45, 135 and 225. A receiver stops the signal and counts only on a
            // colour match. Every other part stops the signal silently.
            switch (next.Slot.Type)
            {
                case SlotPart.Changer:
                    Trace(items, next, next.Slot.Color, next.Slot.Rotation, left, reached);
                    break;
                case SlotPart.Splitter:
                    for (int way = 0; way < next.Slot.Way; way++)
                        Trace(items, next, color, next.Slot.Rotation + 90 * way, left, reached);
                    break;
                case SlotPart.Receiver:
                    if (next.Slot.Color == color)
                        reached.Add(next.Slot);
                    break;
            }
        }

        /// <summary>
        /// A failed run returns to Build so the player can edit; a successful one unlocks the code
        /// and leaves the puzzle.
        /// </summary>
        private void OnCircuitComplete(CircuitCompleteMessage message)
        {
            if (!message.Successed)
                SetState(PuzzleState.Build);
            else
			{
				GameManager.instance.UnlockCode(solutionCode);
				GameManager.instance.goBack();
            }
        }

        /// <summary>
        /// Steps 45 degrees and wraps 360 to 0, so 315 becomes 0. Diagonal headings only reach
        /// parts whose positions lie exactly on that diagonal, within Trace's 0.01 tolerance.
        /// </summary>
        private void Rotate()
        {
            if (_slot != null && _slot.IsRotatable())
            {
                _slot.Rotation += 45;
                _slot.Rotation = _slot.Rotation >= 360 ? 0 : _slot.Rotation;
                _slot.Sprite = "Assets/C-" + _slot.Rotation ;
                _slot.Text = _slot.ResolveName();
                Slots.ItemModified(_slot, "Rotation");
                Slots.ItemModified(_slot, "Text");
                Slots.ItemModified(_slot, "Sprite");
            }
        }

        /// <summary>
        /// Sets the starting stock and replaces Slots with a 25-slot layout, with a receiver at
        /// index 3, a transmitter at index 21, and every other slot empty.
        /// </summary>
        private void InitalizeSlots()
        {
            BlueChangerCount.Value = 2;
            RedChangerCount.Value = 1;
            YellowChangerCount.Value = 1;
            TwoWaySplitterCount.Value = 1;
            ThreeWaySplitterCount.Value = 2;
            Slots = new ObservableList<Slot>
            {
                SlotFactory.CreateEmpty(), SlotFactory.CreateEmpty(), SlotFactory.CreateEmpty(), SlotFactory.CreateReceiver("RXB1", "blue",1),
                SlotFactory.CreateEmpty(), SlotFactory.CreateEmpty(), SlotFactory.CreateEmpty(), SlotFactory.CreateEmpty(),
                SlotFactory.CreateEmpty(), SlotFactory.CreateEmpty(), SlotFactory.CreateEmpty(), SlotFactory.CreateEmpty(),
                SlotFactory.CreateEmpty(), SlotFactory.CreateEmpty(), SlotFactory.CreateEmpty(), SlotFactory.CreateEmpty(),
                SlotFactory.CreateEmpty(), SlotFactory.CreateEmpty(), SlotFactory.CreateEmpty(), SlotFactory.CreateEmpty(),
                SlotFactory.CreateEmpty(), SlotFactory.CreateTransmitter("TXR1", "red",1),
                SlotFactory.CreateEmpty(), SlotFactory.CreateEmpty(), SlotFactory.CreateEmpty(),
            }; 
        }

        /// <summary>
        /// InitalizeSlots fills the stock and grid before SetState enables tools. The subscriptions
        /// let the messages published by Transmittion and OnLoadCircuit reach this view's handlers.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            Slots = new ObservableList<Slot>();
            InitalizeSlots();
            SetState(PuzzleState.Build);
            EventAggregator.Subscribe<LoadCircuitMessage>(this, "LoadCircuit", message => OnLoadCircuit(message));
            EventAggregator.Subscribe<CircuitCompleteMessage>(this, "CircuitComplete", message => OnCircuitComplete(message));
        }
    }
}
