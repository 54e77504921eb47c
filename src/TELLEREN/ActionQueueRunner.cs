/*
 * Runs lists of actions set in the inspector at a chosen point in a component's life: button
 * click, Awake, OnEnable, Start or OnDisable. Each queue is handed to TELLEREN_CoroutineRunner as
 * one coroutine that yields its actions in list order. An action either waits some frames, sets
 * the analytics current menu, or fires a named TELLEREN event with semicolon-separated values.
 * Placeholders such as %menu% in those values are filled from TELLEREN_Core.AutoProperties. Queues
 * set to Never run only when ExecuteActionQueue is called directly, as TELLEREN_ImpressionCall
 * does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AnalyticsPack;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TELLEREN
{
    public class ActionQueueRunner: MonoBehaviour
    {

        public enum ExecuteOn
        {
            ButtonClick,
            Never,
            Awake,
            OnEnable,
            Start,
            OnDisable
        }

        public enum ActionType
        {
            CallEvent,
            SwitchMenu,
            DelayFrames,
        }

        [Serializable]
        public class CallAction
        {
            public ActionType aType;
            public string evtName;
            public string evtKeys;
            public string evtValues;

            /// <summary>
            /// Replaces every '.' with ',' first, then fills each placeholder that appears in the
            /// text. For example, "%menu%;1.5" with a menu value of 3 becomes "3;1,5". If a
            /// property throws, the error is logged and its placeholder is left as is.
            /// </summary>
            public string PrepareValues(string values)
            {
                values = values.Replace('.', ','); //не знаю как с этой локалью жить...

                foreach (var autoProperty in TELLEREN_Core.AutoProperties)
                {
                    var place = $"%{autoProperty.Key}%";
                    if (!values.Contains(place))
                    {
                        continue;
                    }

                    try
                    {
                        var val = autoProperty.Value();
                        values = values.Replace(place, val);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError($"TELLEREN: Can not evaluate autoproperty <color=red>{place}</color>\n{e}");
                    }
                }

                return values;
            }

            public IEnumerator Execute()
            {
                if (aType == ActionType.DelayFrames)
                {
                    int limit = -1;
                    // Spaces are stripped before parsing. "5" waits five yields, while a
                    // non-number or a value of zero or less does not wait at all.
                    if (int.TryParse(evtValues.Replace(" ", String.Empty), out limit))
                    {
                        while (limit-- > 0)
                        {
                            yield return 0;
                        }
                    }

                    yield break;
                }

                if (aType == ActionType.SwitchMenu)
                {
                    var menu = Menu.MainMenu;

                    try
                    {
                        // evtKeys, with spaces stripped, must parse as a Menu value. On failure a
                        // warning is logged and the current menu is left unchanged.
                        menu = (Menu) Enum.Parse(typeof(Menu), evtKeys.Replace(" ", string.Empty));
                    }
                    catch
                    {
                        Debug.LogWarning($@"No such menu ""{evtKeys}""");
                        yield break;
                    }

                    Debug.Log($"TELLEREN MenuSwitch: {menu}");
                    Analytics.Instance.CurrentMenu = menu;
                    yield break;
                }


                // The name is looked up among the connected modules' events. If no module has it,
                // the static TELLEREN_Event.Call is used instead, and that is the only path that
                // uses evtKeys. Values are split on ';' without trimming, so " 7" keeps its space.
                var moduleEvent = TELLEREN_Core.EventByName(evtName);

                var preparedValues = PrepareValues(evtValues);

                var preparedValuesArr = preparedValues.Split(new[] {';'});

                if (moduleEvent == null)
                {
                    TELLEREN_Event.Call(evtName, evtKeys.Split(new[] {';'}), preparedValuesArr);
                    yield break;
                }

                moduleEvent.Call(preparedValuesArr);
            }
        }

        [Serializable]
        public class CallQueue
        {
            public ExecuteOn executeOn;
            /// <summary>
            /// Starts with one empty action so a new queue shows an entry in the inspector.
            /// </summary>
            public List<CallAction> queue = new List<CallAction>{new CallAction()};
        }


        [HideInInspector]
        public List<CallQueue> callActionQueues = new List<CallQueue>{new CallQueue()};

        /// <summary>
        /// Adds click listeners and runs the Awake queues. ButtonClick queues are skipped when
        /// there is no Button on the object.
        /// </summary>
        void Awake()
        {
           
            int idx = -1;
            callActionQueues.ForEach(callQueue =>
            {
                idx++;
                switch (callQueue.executeOn)
                {
                    case ExecuteOn.ButtonClick:
                        var b = GetComponent<Button>();
                        if (!b) break;
                        // Copied because the lambda would otherwise capture idx, which keeps
                        // changing after this point.
                        var queueIndex = idx;
                        b.onClick.AddListener(() => ExecuteActionQueue(queueIndex));
                        break;
                    case ExecuteOn.Awake:
                        ExecuteActionQueue(idx);
                        break;
                }
            });
        
        }

        void Start()
        {
            int idx = -1;
            callActionQueues.ForEach(callQueue =>
            {
                idx++;
                if (callQueue.executeOn != ExecuteOn.Start)
                {
                    return;
                }
                ExecuteActionQueue(idx);
            });
        }

        void OnEnable()
        {
            int idx = -1;
            callActionQueues.ForEach(callQueue =>
            {
                idx++;
                if (callQueue.executeOn != ExecuteOn.OnEnable)
                {
                    return;
                }
                ExecuteActionQueue(idx);
            });
        }

        void OnDisable()
        {
            int idx = -1;
            callActionQueues.ForEach(callQueue =>
            {
                idx++;
                if (callQueue.executeOn != ExecuteOn.OnDisable)
                {
                    return;
                }
                ExecuteActionQueue(idx);
            });
        }

        private IEnumerator ExecuteActionQueueInternal(int queueNum)
        {
            foreach (var evt in  callActionQueues[queueNum].queue)
            {
                yield return evt.Execute();
            }
        }

        public void ExecuteActionQueue(int queueNum)
        {
            // An out-of-range index is logged and ignored.
            if (queueNum < 0 || queueNum >= callActionQueues.Count)
            {
                Debug.LogWarning("TELLEREN Warning: wrong queue index");
                return;
            }

            TELLEREN_CoroutineRunner.Run(ExecuteActionQueueInternal(queueNum));

        }
    }
}
