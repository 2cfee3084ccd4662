using UnityEngine;

/// <summary>
/// The shaders shipped in the Action bundle; Main takes list[0] as the heroes' common shader.
/// A blank placeholder has none set, so the common shader is looked up by name then.
/// </summary>
public class ShaderList : MonoBehaviour
{
    public Shader[] list;

    private void Awake()
    {
        if (list == null || list.Length == 0)
        {
            list = new Shader[] { Shader.Find("HeroCommon") };
        }
    }
}
