using UnityEngine;

/// <summary>
/// Debug ring around an NPC (its warning or attack range), drawn by the editor's gizmos only.
/// </summary>
public class HeGizmosCircle : MonoBehaviour
{
    public Transform m_Transform;
    public float m_Radius = 1f;
    public Color m_Color = Color.green;
}
