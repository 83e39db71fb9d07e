/*
 * Maps enum values to a serialized list of objects by their integer value, so enum member order
 * must match list order. SetActive switches the mapped object and also forwards the state to a
 * ForceGameObjectActivity component when one is present. SetInteractable turns the Button
 * components under the mapped object on or off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EvtaRio.Library;
using UnityEngine.UI;

public class GameObjectGroup : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> GameObjectReferences;

    public void SetActive(Enum pEnum, bool pEnable)
    {
        GameObject gobj = GetGameObject(pEnum);

        gobj.SetActive(pEnable);
        var fgoa = gobj.GetComponent<ForceGameObjectActivity>();
        if (fgoa != null)
        {
            fgoa.SetActive(pEnable);
        }
    }

    public GameObject GetGameObject(Enum pEnum)
    {
        // An enum value of 2 selects the third entry. A negative value or one at or beyond Count
        // throws, naming the enum member.
        int _enumVal = Convert.ToInt32(pEnum);
        if (_enumVal < 0 || _enumVal >= GameObjectReferences.Count)
        {
            throw new IndexOutOfRangeException(string.Format("{0} is out of reference list.", pEnum));
        }
        return GameObjectReferences[_enumVal];
    }

    public void SetInteractable(Enum pEnum, bool pInteractable)
    {
        GameObject _gobj = GetGameObject(pEnum);
        // Without includeInactive, buttons under inactive children are skipped and keep their
        // current state.
        Button[] _btns = _gobj.GetComponentsInChildren<Button>();
        for (int i = 0; i < _btns.Length; i++)
            _btns[i].enabled = pInteractable;
    }
}
