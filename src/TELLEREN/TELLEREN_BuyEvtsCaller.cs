/*
 * Fires a purchase event by filling a values template, "%type%; %item%" by default, and running
 * the configured action to the end within the same call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

namespace TELLEREN
{
    [Serializable]
    public class TELLEREN_BuyEvtsCaller
    {
        [SerializeField]
        ActionQueueRunner.CallAction m_callAction = new ActionQueueRunner.CallAction() { aType = ActionQueueRunner.ActionType.CallEvent, evtName = "Buy Item" };

        [SerializeField]
        string m_valuesTemplate = "%type%; %item%";

        /// <summary>
        /// A placeholder whose argument is null stays in the text and is then passed to
        /// PrepareValues. For example, item 7 with type 2 gives "2; 7".
        /// </summary>
        public void CallWithParams(int item, int? type = null, int? level = null)
        {
            string values = m_valuesTemplate;

            values = values.Replace("%item%", item.ToString());
            if (type != null)
                values = values.Replace("%type%", type.Value.ToString());
            if (level != null)
                values = values.Replace("%level%", level.Value.ToString());

            m_callAction.evtValues = values;
            IEnumerator routine = m_callAction.Execute();
            // Steps the enumerator straight to its end, so any frame waits in the action take no
            // frame time.
            while (routine.MoveNext())
            {
            }
        }
    }
}
