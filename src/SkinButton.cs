/*
 * Exposes the active state of the child named IsSelected as a selection flag, found once in Awake.
 */
using UnityEngine;
class SkinButton : MonoBehaviour
{
     public GameObject selectedGO;
    void Awake()
    {
        selectedGO = transform.FindChild("IsSelected").gameObject;
    }
    public bool isSelected
    {
        get { return selectedGO.activeSelf; }
        set { selectedGO.SetActive(value); }
    }
}
