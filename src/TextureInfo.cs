/*
 * Texture metadata with raw bytes that LitJson skips when serializing.
 */
using LitJson;

public class TextureInfo
{
    public string url;
    public int hashCode;
    public int width;
    public int height;
    [JsonIgnore]
    public byte[] data;
    public TextureInfo()
    {

    }
}
