// Stand-in for UnityEngine.UI.Selectable, Button, Toggle, ToggleGroup and InputField, part of the
// headless engine stand-in. Addition: Button.Click() plays a player's click.
using System;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField]
        private bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        // Addition: invokes onClick only if the button's object is active in the hierarchy and the
        // Button is enabled and interactable; returns whether it fired. A listener's exception is
        // reported through Debug.LogError, as Unity's event system does.
        public bool Click()
        {
            if (destroyed || !gameObject.live || !gameObject.activeInHierarchy || !enabled || !interactable)
            {
                return false;
            }
            try
            {
                m_OnClick.Invoke();
            }
            catch (Exception e)
            {
                Debug.ReportException(e);
            }
            return true;
        }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField]
        private bool m_IsOn;
        [SerializeField]
        private ToggleGroup m_Group;

        public ToggleEvent onValueChanged = new ToggleEvent();

        // Setting a new value fires onValueChanged. In a group, turning one on first turns the
        // others off, each firing its onValueChanged, and the one that is on can't be turned off.
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                bool grouped = m_Group != null && m_Group.toggles.Contains(this);
                if (m_IsOn == value || (grouped && !value))
                {
                    return;
                }
                if (grouped)
                {
                    foreach (Toggle other in m_Group.toggles.ToArray())
                    {
                        if (other != this && other.m_IsOn)
                        {
                            other.m_IsOn = false;
                            other.onValueChanged.Invoke(false);
                        }
                    }
                }
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }

        private void OnEnable()
        {
            m_Group?.toggles.Add(this);
        }

        private void OnDisable()
        {
            m_Group?.toggles.Remove(this);
        }
    }

    // The toggles of one group: at most one of them is on.
    public class ToggleGroup : UIBehaviour
    {
        internal readonly System.Collections.Generic.List<Toggle> toggles = new System.Collections.Generic.List<Toggle>();
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        private string m_Text = "";
        [SerializeField]
        private SubmitEvent m_OnEndEdit = new SubmitEvent();

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }
    }
}
