/*
 * Holds one local media file's id, path, name, preview texture and size as public fields.
 */
using UnityEngine;

public class LocalMediaFile
{
    public long id;

    public string path;

    public string name;

    public Texture pic;

    public long size;
}
