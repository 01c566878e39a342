/*
 * Holds one screen's UI state: its resource, open method, attached data and a string-keyed bundle
 * store. The constructor registers the instance in ContextDefine.contextDict under the resource
 * name. AddBundle overwrites an existing key, GetBundle reads without removing, and PopBundle
 * reads then removes.
 */
using System.Collections.Generic;
using RallaLia.ResourceManage;

namespace RallaLia.UI
{
    public class BaseContext
    {
        public UIResource UIRes { get; private set; }
        public object AttachData { get; set; }
        public OpenMethod Method { get; set; }
        public bool AddToRoot { get; set; }
        protected Dictionary<string, object> Bundles = new Dictionary<string, object>();
        public BaseContext(UIResource uiRes)
        {
            UIRes = uiRes;
            Method = OpenMethod.OpenMethod_Normal;
            // A null uiRes throws here before registration.
            ContextDefine.contextDict.Add(uiRes.Name, this);
        }
        public bool Equal(BaseContext other)
        {
            if (other == null)
            {
                return false;
            }
            // Two contexts match when their resources share both Path and Name; bundles, method
            // and attached data are ignored.
            return UIRes.Path == other.UIRes.Path && UIRes.Name == other.UIRes.Name;
        }

        public void ClearBundles()
        {
            Bundles.Clear();
        }
        public void AddBundle(string key, object obj)
        {
            if (ExistBundle(key))
            {
                Bundles[key] = obj;//替换
            }
            else
            {
                Bundles.Add(key, obj);
            }
        }
        public bool ExistBundle(string key)
        {
            return Bundles.ContainsKey(key);
        }
        public object GetBundle(string key)
        {
            if (ExistBundle(key))
            {
                return Bundles[key];
            }
            // Null is returned both for a missing key and for a key stored with a null value.
            return null;
        }
        public object PopBundle(string key)
        {
            if (ExistBundle(key))
            {
                object ret = Bundles[key];
                Bundles.Remove(key);
                return ret;
            }
            return null;
        }
    }
}
