/*
 * A config asset, loaded once, that lists the connected modules. It offers static lookups of
 * events and modules by name or type, plus the table of placeholder properties. The first read of
 * Instance loads the asset from Resources. In play mode it also gives Analytics the first module
 * that implements IExtEvent. Every lookup goes through Instance and so triggers that load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalyticsPack;
using UnityEngine;

namespace TELLEREN
{
    /// <summary>
    /// Loaded from Resources as TELLEREN_CoreCfg. Instance depends on that asset existing.
    /// </summary>
    [CreateAssetMenu(menuName="TELLEREN/Main config (in resources)", fileName="TELLEREN_CoreCfg")]
    public class TELLEREN_Core : ScriptableObject
    {
        private static TELLEREN_Core _instance;
        
        public static TELLEREN_Core Instance
        {
            get {
                if (!_instance)
                {
                    _instance = Resources.Load<TELLEREN_Core>("TELLEREN_CoreCfg");
                    IExtEvent evts = _instance.connectedModules.FirstOrDefault(x => x is IExtEvent) as IExtEvent;
                    if (evts != null && Application.isPlaying)
                    {
                        Analytics.Instance.extEvent = evts;
                    }
                }
                return _instance;
            }
        }

        public List<TELLEREN_ModuleBasic> connectedModules;

        
        
        private static Dictionary<string, Func<string>> _properties;
        public static Dictionary<string, Func<string>> AutoProperties
        {
            get
            {
                if (_properties == null)
                {
                    _properties = new Dictionary<string, Func<string>>();
                    // %menu% becomes the number of Analytics' current menu.
                    _properties["menu"] = () => ((int) Analytics.Instance.CurrentMenu).ToString();
                }

                return _properties;
            }
        }

        /// <summary>
        /// Returns the first event whose name matches exactly, in module order and then event
        /// order, or null if none matches.
        /// </summary>
        public static TELLEREN_Event EventByName(string eventName)
        {
            return Instance
                .connectedModules
                .SelectMany(x => x.availableEvents)
                .FirstOrDefault(x => x.Event == eventName);
        }

        public static TELLEREN_ModuleBasic ModuleByEventName(string eventName)
        {
            return Instance
                .connectedModules
                .FirstOrDefault(x => x.availableEvents.Any(e => e.Event == eventName));
        }
        
        public static T ModuleByType<T>() where T : TELLEREN_ModuleBasic
        {
            return Instance
                .connectedModules
                .FirstOrDefault(x => x is T) as T;
        }

        /// <summary>
        /// Scores each event by how many parent names match any of its tags. Tags come from
        /// GameObjSearchName split on ';', with spaces removed and lower-cased. "*x" matches
        /// endings, "x*" matches beginnings, and anything else matches as a substring. Parents are
        /// not lower-cased here. Example: parents ["canvas","shopbutton"] with tag "shop*" score 1.
        /// The first event with the top score wins.
        /// </summary>
        public string ClosestValue(List<string> parents)
        {
            var counts = connectedModules.SelectMany(x => x.availableEvents).Select(x =>
            {
                var tags = x.GameObjSearchName.Split(new[] {";"}, StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => s.Replace(" ", String.Empty).ToLower().Trim()).ToList();

                return new KeyValuePair<string, int>(x.Event, parents.Count(p => tags.Any(s =>
                {
                    if (s.StartsWith("*"))
                    {
                        return p.EndsWith(s.Replace("*", String.Empty));
                    }
                    
                    if (s.EndsWith("*"))
                    {
                        return p.StartsWith(s.Replace("*", String.Empty));
                    }

                    return p.Contains(s);
                })));
            });
            
            var max = counts.Max(x => x.Value);
            return counts.FirstOrDefault(x => x.Value == max).Key;

        }
        

    }
}
