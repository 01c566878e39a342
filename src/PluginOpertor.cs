/*
 * Gathers the value of every public field of OperatorCLASS as an IOperator once, at construction,
 * and forwards each Stay or Exit call to all of them in list order.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class PluginOpertor : SynSingleton<PluginOpertor>
{
    private List<IOperator> _oper_list = new List<IOperator>();
    public PluginOpertor()
    {
        _oper_list.Clear();
        System.Type infoType = typeof(OperatorCLASS);
        if (infoType != null)
        {
            FieldInfo[] _FieldInfovec = infoType.GetFields();
            if (null != _FieldInfovec && _FieldInfovec.Length > 0)
            {
                for (int i = 0; i < _FieldInfovec.Length; i++)
                {
                    // GetValue(null) reads static fields only and the cast must succeed, so every
                    // public field added to OperatorCLASS has to be static and hold an IOperator.
                    _oper_list.Add((IOperator)_FieldInfovec[i].GetValue(null));
                }
            }
        }
    }

    public void Stay(GameObject target)
    {
        for (int i = 0; i < _oper_list.Count; i++)
        {
            _oper_list[i].Stay(target);
        }
    }

    public void Exit(GameObject target)
    {
        for (int i = 0; i < _oper_list.Count; i++)
        {
            _oper_list[i].Exit(target);
        }
    }

}
