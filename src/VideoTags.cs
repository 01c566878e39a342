/*
 * Shows one image tag per URL by cloning a template object under this transform; assigning TagURLs
 * destroys the previous clones before it builds new ones.
 */
using System.Collections.Generic;

using UnityEngine;

public class VideoTags : MonoBehaviour
{

    public GameObject rawTag;
    private string[] tagUrls;
    private List<GameObject> tags = new List<GameObject>();

    public string[] TagURLs
    {
        get
        {
            return tagUrls;
        }

        set
        {
            tagUrls = value;
            for (int i = 0; tags !=null && i <tags.Count; i++)
            {
                DestroyImmediate(tags[i]);
            }
            tags.Clear();
            // A null array leaves no tags, and null or empty entries are skipped, so there can be
            // fewer tags than array entries.
            for (int i = 0; tagUrls !=null && i <tagUrls.Length; i++)
            {
                if (!string.IsNullOrEmpty(tagUrls[i]))
                {
                    CreateTag(tagUrls[i]);
                }
            }
        }
    }

    private void CreateTag(string url){
        var obj = Instantiate (rawTag, transform, false);
        obj.SetActive (true);
        tags.Add (obj);
        obj.GetComponent<WebImage> ().ImageUrl = url;
    }
}
