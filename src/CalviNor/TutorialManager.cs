/*
 * Plays a tutorial as a sequence of JSON entries loaded from a Resources text file. StartTutorial
 * parses the "TutorialEntries" array and shows the entry at the start index. An entry with a
 * "prefabName" instantiates that prefab under the canvas and destroys the previous one. An entry
 * without it reuses the previous instance with new data. Entries call back through the
 * TutorialWill/Did methods, which raise the static events. TutorialDidHide advances to the next
 * index, and running past the last entry finishes the tutorial and destroys the current object.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine.UI;

namespace CalviNor
{
    public class TutorialManager : Singleton<TutorialManager>
    {
        public delegate void TutorialEventDelegate(TutorialEntry t);
        public static event TutorialEventDelegate OnTutorialWillShow;
        public static event TutorialEventDelegate OnTutorialDidShow;
        public static event TutorialEventDelegate OnTutorialWillHide;
        public static event TutorialEventDelegate OnTutorialDidHide;
        public static event TutorialEventDelegate OnTutorialButtonOnClick;
        public static event TutorialEventDelegate OnTutorialDidFinish;

        /// <summary>
        /// Parsed entries for the running tutorial. They are replaced on each StartTutorial.
        /// </summary>
        private List<JSONNode> tutorialEntriesData;
        /// <summary>
        /// Kept so entries without a prefab name can reuse it, and so it can be destroyed when a
        /// new prefab loads.
        /// </summary>
        private GameObject previousTutorial;
        public virtual Transform TargetCanvasTransform
        {
            get {
                // Finds the object named "Canvas" again on every access.
                return GameObject.Find("Canvas").transform;
            }
        }
        public int CurrentTutorialIndex {get; private set;}
        public GameObject CurrentTutorial { get; private set;}

        protected override void Awake()
        {
            base.Awake();
            tutorialEntriesData = new List<JSONNode>();
            CurrentTutorialIndex = 0;
        }

        protected virtual void InitTutorialEntries(string data)
        {
            tutorialEntriesData.Clear();
            // Expects a root object such as
            // {"TutorialEntries":[{"prefabName":"A"},{"dialogText":"k"}]}, which gives two
            // entries, the second reusing prefab A.
            JSONNode N = JSON.Parse(data);
            JSONArray t = N["TutorialEntries"].AsArray;
            tutorialEntriesData.AddRange(t.Childs);
        }

        public virtual void StartTutorial(string tutorialConfigFileName, int index = 0)
        {
            // The name is a path inside a Resources folder, without the file extension.
            TextAsset tutorialConfigs = Resources.Load(tutorialConfigFileName) as TextAsset;
            InitTutorialEntries(tutorialConfigs.text);
            // A start index other than 0 should point at an entry with a prefab name (see
            // CheckIsCheckPoint), because other entries need an instance that is already loaded.
            CurrentTutorialIndex = index;
            PrepareTutorial();
        }

        public virtual void NextTutorial()
        {
            CurrentTutorialIndex++;
            PrepareTutorial();
        }

        protected virtual void PrepareTutorial()
        {
            // With 3 entries, hiding index 2 moves to 3, which is not below the count, so the
            // tutorial finishes with a null entry.
            if (CurrentTutorialIndex >= tutorialEntriesData.Count)
            {
                TutorialDidFinish(null);
                return;
            }

            Debug.Log("currentTutorialIndex: " + CurrentTutorialIndex);

            ShowTutorial(CurrentTutorialIndex);
        }

        public virtual void ShowTutorial(int index)
        {
            string name = (string)tutorialEntriesData[index][TutorialEntry.KEY_PREFAB_NAME];

            TutorialEntry entry = null;
            if (!string.IsNullOrEmpty(name))
            {
                if (previousTutorial != null)
                {
                    Destroy(previousTutorial);
                }

                // The missing-prefab message is only logged, and the instantiate below still runs.
                Object prefab = Resources.Load(name);
                if (prefab == null) {
                    Debug.Log("Prefab not found! :" + name);
                }
                GameObject t = Instantiate(prefab) as GameObject;
                // Passing false keeps the prefab's local RectTransform layout instead of its world
                // position.
                t.transform.SetParent(TargetCanvasTransform, false);
                entry = t.GetComponent<TutorialEntry>();
                previousTutorial = t;
            } else if (previousTutorial != null)
            {
                entry = previousTutorial.GetComponent<TutorialEntry>();
            }

            CurrentTutorial = entry.gameObject;
            // Data is set before Show because Show reads the delay and block settings from it.
            entry.SetData(tutorialEntriesData[index]);
            entry.Show();
        }

        public virtual bool CheckIsCheckPoint(int index)
        {
            // True when the entry loads its own prefab, so it can start a tutorial without an
            // earlier instance.
            return !string.IsNullOrEmpty((string)tutorialEntriesData[index][TutorialEntry.KEY_PREFAB_NAME]);
        }

        public virtual void TutorialWillShow(TutorialEntry t)
        {
            if (OnTutorialWillShow != null) {
                OnTutorialWillShow(t);
            }
        }

        public virtual void TutorialDidShow(TutorialEntry t)
        {
            if (OnTutorialDidShow != null) {
                OnTutorialDidShow(t);
            }
        }

        public virtual void TutorialWillHide(TutorialEntry t)
        {
            if (OnTutorialWillHide != null) {
                OnTutorialWillHide(t);
            }
        }

        public virtual void TutorialDidHide(TutorialEntry t)
        {
            if (OnTutorialDidHide != null) {
                OnTutorialDidHide(t);
            }

            // Every hide moves on, so each step chains into the next through its own hide.
            NextTutorial();
        }

        public virtual void TutorialButtonOnClick(TutorialEntry t)
        {
            if (OnTutorialButtonOnClick != null) {
                OnTutorialButtonOnClick(t);
            }

            // A click hides the entry, and its hide path calls TutorialDidHide, which moves to the
            // next entry.
            t.Hide();
        }

        public virtual void TutorialDidFinish(TutorialEntry t)
        {
            GameSave.IsTutorial = false;
            if (OnTutorialDidFinish != null) {
                OnTutorialDidFinish(t);
            }

            // Destroys the object of the last shown entry, set in ShowTutorial.
            Destroy(CurrentTutorial);
        }
    }
}
