using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gaze UIs that need the reticle: a window adds itself while it is shown and deletes itself
/// when hidden, and the bottom bar keeps the reticle open while GameObjectCount() > 0.
/// </summary>
public class RecticleManager : SynSingleton<RecticleManager>
{
    private List<GameObject> gameObjects = new List<GameObject>();

    public RecticleManager()
    {
    }

    /// <summary>
    /// An object already registered is not added twice (CinemaAllTipWindow adds itself every tenth
    /// frame while its tip is shown).
    /// </summary>
    public void AddGameObject(GameObject go)
    {
        if (!gameObjects.Contains(go))
        {
            gameObjects.Add(go);
        }
    }

    public void DeleteGameObject(GameObject go)
    {
        gameObjects.Remove(go);
    }

    public int GameObjectCount()
    {
        return gameObjects.Count;
    }
}
