/*
 * Feeds a still grid colour-code texture to a FootballTimeCodec, first setting the codec region to
 * cover the whole texture from its origin.
 */
using UnityEngine;
using VideoPlayer;
public class TimeCodeTest_Grid : MonoBehaviour
{
    [SerializeField]
    Texture2D GridColorCode;

    [SerializeField]
    FootballTimeCodec GridFetcher;
    [SerializeField]
    long ExpectedNumber;
    // Use this for initialization
    void Start()
    {
        GridFetcher.SetCodecRect(Vector2.zero, 
            new Vector2(GridColorCode.width, GridColorCode.height),
            new Vector2(0, 0));
        GridFetcher.SetSource(GridColorCode);
    }


}
