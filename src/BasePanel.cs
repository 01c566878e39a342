using UnityEngine;
/// <summary>
/// 二级页面面板的基类
/// </summary>
public abstract class BasePanel:MonoBehaviour
{
    /// <summary>
    /// 和每个panel绑定的各自的数据很多时候不是直接显示在panel上，但是也参与业务逻辑
    /// </summary>
    protected WData panelData = null;

    /// <summary>
    /// 数据的改变需要更新自身的当前页面
    /// </summary>
    protected int currentPageIndex;

    /// <summary>
    /// Null until a subclass's InitData stores its data.
    /// </summary>
    public WData Data { get { return panelData; } }

    public int CurrentPageNum { get { return currentPageIndex; } }


    /// <summary>
    /// 重设UI
    /// </summary>
    protected abstract void Reset();

    /// <summary>
    /// 填充数据，传入数据显示到panel中，交由子类自己实现数据解析，使用完成后按照接口要求返回本身
    /// </summary>
    /// <param name="d"></param>
    public abstract BasePanel InitData(WData d);

    /// <summary>
    /// 外界调用
    /// </summary>
    public abstract void Open(int pageNum = 1, bool justRefresh = false);
}
