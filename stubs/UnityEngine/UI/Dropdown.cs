// Stand-in for Unity's UnityEngine.UI.Dropdown (engine not available here): its onValueChanged
// event.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
    }
}
