// Stand-in for MarkLight, a Unity UI framework that no registry serves. Only the members the
// puzzle screen and its host call; the host does MarkLight's part of presenting the view.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace MarkLight
{
    public class View : MonoBehaviour
    {
        // Fills the view's unset value fields, as MarkLight does when it creates a view.
        public View()
        {
            foreach (FieldInfo field in GetType().GetFields())
            {
                if ((field.FieldType == typeof(_int) || field.FieldType == typeof(_bool)) && field.GetValue(this) == null)
                    field.SetValue(this, Activator.CreateInstance(field.FieldType));
            }
        }

        public virtual void Initialize() { }
    }

    public class ObservableList<T> : List<T>
    {
        // Items are presented by reference here; a bound list item redraws a field only when
        // its change is reported, which ItemChanged passes on.
        public event Action<T, string> ItemChanged;

        public void ItemModified(T item, string fieldPath)
        {
            if (ItemChanged != null)
                ItemChanged(item, fieldPath);
        }
    }

    public class _int
    {
        public int Value;
    }

    public class _bool
    {
        public bool Value;
    }

    public class _object
    {
        public object Value;
    }
}

namespace MarkLight.Views.UI
{
    public class ViewSwitcher : View
    {
        public int ShownIndex;

        public void SwitchTo(int index, bool animate)
        {
            ShownIndex = index;
        }
    }

    public class ListItem : View
    {
        public _object Item = new _object();
    }

    public class List : View
    {
        IList items;
        public readonly List<ListItem> PresentedListItems = new List<ListItem>();

        // Presents one list item per item, as a square grid one unit apart, first row at the top.
        public IList Items
        {
            get { return items; }
            set
            {
                items = value;
                PresentedListItems.Clear();
                int columns = (int)Math.Ceiling(Math.Sqrt(items.Count));
                for (int i = 0; i < items.Count; i++)
                {
                    ListItem listItem = new GameObject("ListItem").AddComponent<ListItem>();
                    listItem.Item.Value = items[i];
                    listItem.transform.position = transform.position + new Vector3(i % columns, -(i / columns), 0);
                    PresentedListItems.Add(listItem);
                }
            }
        }
    }

    public class ItemSelectionActionData
    {
        public object Item;
        public bool IsSelected;
    }
}
