// Stand-in for the game, not the game: the items a party carries.
using System.Collections;
using System.Collections.Generic;
using TaleWorlds.Core;

namespace TaleWorlds.Core
{
    public readonly struct ItemRosterElement
    {
        internal ItemRosterElement(ItemObject item, int amount)
        {
            EquipmentElement = new EquipmentElement(item);
            Amount = amount;
        }

        public EquipmentElement EquipmentElement { get; }
        public int Amount { get; }
    }
}

namespace TaleWorlds.CampaignSystem.Roster
{
    public sealed class ItemRoster : IEnumerable<ItemRosterElement>
    {
        private readonly List<ItemRosterElement> _elements = new List<ItemRosterElement>();

        /// <summary>Adds (or, with a negative number, removes) that many of the item; no item changes nothing.</summary>
        public void AddToCounts(ItemObject item, int number)
        {
            if (item == null) return;
            int index = _elements.FindIndex(e => e.EquipmentElement.Item == item);
            int amount = (index >= 0 ? _elements[index].Amount : 0) + number;
            if (index >= 0) _elements.RemoveAt(index);
            if (amount > 0) _elements.Insert(index >= 0 ? index : _elements.Count, new ItemRosterElement(item, amount));
        }

        public IEnumerator<ItemRosterElement> GetEnumerator() => _elements.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
