/*
 * Feeds a still linear colour-code texture to a FootballTimeCodec. The codec region is set first,
 * starting at the origin and spanning the texture's full width and height, and only then is the
 * texture assigned as the source.
 */
using UnityEngine;
using VideoPlayer;
public class TimeCodeTest_Liner : MonoBehaviour
{
    [SerializeField]
    Texture2D LinerColorCode;

    [SerializeField]
    FootballTimeCodec LinerFetcher;
    [SerializeField]
    long ExpectedNumber;
	// Use this for initialization

	void Start () {
        LinerFetcher.SetCodecRect(
            Vector2.zero,
            new Vector2(LinerColorCode.width, LinerColorCode.height),
            new Vector2(0, 0));
        LinerFetcher.SetSource(LinerColorCode);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
