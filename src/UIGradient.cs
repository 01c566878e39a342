/*
 * Awake builds a material from a named shader, with texture as its main texture, and gives it to
 * the Image on this object if one exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGradient : MonoBehaviour
{
    public Texture texture;

    private Image image;
    private Material material;

    void Awake()
    {
        if (null == material)
        {
            material = new Material(Shader.Find("VROne/UIGradient"));
            material.mainTexture = texture;
        }

        if (null != (image = gameObject.GetComponent<Image>()))
        {
            image.material = material;
        }
    }
}
