/*
 * Recycles GameObjects made from one template: GetItem pops a stored object, or instantiates a new
 * copy of the template when none is stored, and ReleaseItem pushes an object back for reuse.
 * Objects come back in whatever state they were released in, so callers must reset their data.
 */
using UnityEngine;
using System.Collections.Generic;
public class GameObjectPool {
    private readonly Stack<GameObject> m_Stack = new Stack<GameObject>(); //可用对象
    private GameObject m_classItem;

    public GameObjectPool(GameObject classItem) {
        m_classItem = classItem;
    }

    public static GameObjectPool CreatePool(GameObject obj) {
        GameObjectPool pool = new GameObjectPool(obj);
        return pool;
    }

    /// <summary>
    /// 托管弹出一个物体
    /// </summary>
    /// <returns></returns>
    public GameObject GetItem() {
        //通过栈获取
        GameObject item;
        // An empty stack means nothing has been released yet, so a fresh clone of the template is
        // made.
        if(m_Stack.Count == 0) {
            item = GameObject.Instantiate(m_classItem);
        } else {
            item = m_Stack.Pop();
        }
        return item;
    }

    /// <summary>
    /// 回收所使用过的object
    /// 交到了池的手上
    /// </summary>
    /// <param name="item"></param>
    public void ReleaseItem(GameObject item) {
            // Nothing checks for duplicates, so releasing the same object twice lets GetItem hand
            // it out twice.
            m_Stack.Push(item);
        
    }

}
