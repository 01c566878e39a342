// Stand-in for UnityEngine.EventSystems.EventSystem (engine stand-in, not Unity): the selected object, the input modules and raycasters; made on first use when the scene has none.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    [DisallowMultipleComponent]
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> m_EventSystems = new List<EventSystem>();

        [SerializeField] GameObject m_FirstSelected;
        [SerializeField] bool m_sendNavigationEvents = true;
        [SerializeField] int m_DragThreshold = 10;

        [System.NonSerialized] GameObject m_CurrentSelected;
        [System.NonSerialized] BaseInputModule m_CurrentInputModule;
        [System.NonSerialized] List<BaseInputModule> m_SystemInputModules = new List<BaseInputModule>();
        [System.NonSerialized] bool m_SelectionGuard;

        protected EventSystem()
        {
        }

        // The scene's event system; a scene built from a placeholder gets one on first use, as its scene file would hold.
        public static EventSystem current
        {
            get
            {
                m_EventSystems.RemoveAll(e => e == null);
                if (m_EventSystems.Count == 0 && !EngineLoop.QuitRequested)
                {
                    var go = new GameObject("EventSystem");
                    go.AddComponent<EventSystem>();
                }
                return m_EventSystems.Count > 0 ? m_EventSystems[0] : null;
            }
            set
            {
                int index = m_EventSystems.IndexOf(value);
                if (index > 0)
                {
                    m_EventSystems.RemoveAt(index);
                    m_EventSystems.Insert(0, value);
                }
            }
        }

        public bool sendNavigationEvents
        {
            get { return m_sendNavigationEvents; }
            set { m_sendNavigationEvents = value; }
        }

        public int pixelDragThreshold
        {
            get { return m_DragThreshold; }
            set { m_DragThreshold = value; }
        }

        public BaseInputModule currentInputModule
        {
            get { return m_CurrentInputModule; }
        }

        public GameObject firstSelectedGameObject
        {
            get { return m_FirstSelected; }
            set { m_FirstSelected = value; }
        }

        public GameObject currentSelectedGameObject
        {
            get { return m_CurrentSelected; }
        }

        public GameObject lastSelectedGameObject
        {
            get { return null; }
        }

        public bool alreadySelecting
        {
            get { return m_SelectionGuard; }
        }

        /// <summary>
        /// Always true in this stub. Unity's EventSystem tracks application focus and reports false
        /// while the player has lost it.
        /// </summary>
        public bool isFocused
        {
            get { return true; }
        }

        public void UpdateModules()
        {
            m_SystemInputModules = GetComponents<BaseInputModule>().Where(m => m.IsActive()).ToList();
        }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_SelectionGuard)
            {
                Debug.LogError("Attempting to select " + selected + "while already selecting an object.");
                return;
            }
            m_SelectionGuard = true;
            if (selected == m_CurrentSelected)
            {
                m_SelectionGuard = false;
                return;
            }
            ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
            m_CurrentSelected = selected;
            ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
            m_SelectionGuard = false;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (BaseRaycaster raycaster in BaseRaycaster.s_Raycasters.ToArray())
                if (raycaster != null && raycaster.IsActive()) raycaster.Raycast(eventData, raycastResults);
            // Orders by distance, then by depth descending. Unity's raycast comparer first weighs
            // the module camera depth, sorting layer and sorting order, and puts depth before
            // distance, so overlapping canvases can sort differently here.
            raycastResults.Sort((a, b) => a.distance != b.distance ? a.distance.CompareTo(b.distance) : b.depth.CompareTo(a.depth));
        }

        public bool IsPointerOverGameObject()
        {
            return IsPointerOverGameObject(PointerInputModule.kMouseLeftId);
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return m_CurrentInputModule != null && m_CurrentInputModule.IsPointerOverGameObject(pointerId);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            m_EventSystems.Add(this);
        }

        protected override void OnDisable()
        {
            if (m_CurrentInputModule != null)
            {
                m_CurrentInputModule.DeactivateModule();
                m_CurrentInputModule = null;
            }
            m_EventSystems.Remove(this);
            base.OnDisable();
        }

        protected virtual void Update()
        {
            if (current != this) return;
            foreach (BaseInputModule module in m_SystemInputModules)
                if (module != null && module.IsActive()) module.UpdateModule();
            foreach (BaseInputModule module in m_SystemInputModules)
            {
                if (module == null || !module.IsActive() || !module.IsModuleSupported() || !module.ShouldActivateModule()) continue;
                if (m_CurrentInputModule != module)
                {
                    if (m_CurrentInputModule != null) m_CurrentInputModule.DeactivateModule();
                    m_CurrentInputModule = module;
                    module.ActivateModule();
                }
                break;
            }
            // Processes in the same frame that a module is activated, and leaves no module active
            // when none asks to be. Unity skips Process on a switching frame and falls back to the
            // first supported module.
            if (m_CurrentInputModule != null) m_CurrentInputModule.Process();
        }

        public override string ToString()
        {
            return "<b>Selected:</b>" + currentSelectedGameObject;
        }
    }
}
