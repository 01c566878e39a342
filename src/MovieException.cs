/*
 * Records the current movie error and a bitmask of the errors raised, through a single shared
 * instance. Every set, clear or reset passes an ErrorInfo to each registered IExceptionHandler
 * through SetExceptionMode.
 */
using System.Collections.Generic;
using UnityEngine;
using RallaLia.UI;

public class MovieException : SynSingleton<MovieException>
{
    private ErrorInfo errorInfor_;

    /// <summary>
    /// Bit n corresponds to the ErrorInfo with value n; for example, value 3 sets bit 8.
    /// </summary>
    private int exceptionMode; //位掩码 判断UIWrong显示的时机  出现的不同错误

    public List<IExceptionHandler> exceptionHandlers;


    public MovieException()
    {
        exceptionHandlers = new List<IExceptionHandler>();
    }
    /// <summary>
    /// 得到错误码
    /// </summary>
    /// <returns></returns>
    public int GetLastError()
    {
        return (int)errorInfor_;
    }
    public ErrorInfo GetErrorCode()
    {
        return errorInfor_;
    }

    /// <summary>
    /// 设置URL错误
    /// </summary>
    public void SetURLError()
    {
        SetError(ErrorInfo.EI_URLERROR);
    }

    /// <summary>
    /// 检查资源视频URL
    /// </summary>
    public bool AssetMovieURL()
    {
        // Returns true and raises EI_URLEMPTY when the URL stored under the current quality key is
        // null or empty.
        if (string.IsNullOrEmpty(SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.URLList[SynSingleton<MovieMgr>.Instance.CurrentPlaySetting.CurrentQuality]))
        {
            SetError(ErrorInfo.EI_URLEMPTY);
            return true;
        }
        return false;
    }

    public void ResetErrorMode()
    {
        errorInfor_ = ErrorInfo.EI_NOERROR;
        exceptionMode = 0;
        // Handlers are told EI_NOERROR after both the error and the mask are wiped.
        ExecHandler(errorInfor_);
    }

    public void ClearErrorFlag(ErrorInfo error)
    {
        // The guard checks the current error, not the bit being cleared.
        if (errorInfor_ != ErrorInfo.EI_NOERROR)
        {
            Debug.Log("Movie Exception ClearErrorFlag !\t" + error);
            // XOR flips this error's bit and leaves the other bits untouched.
            exceptionMode ^= (1 << (int)error);
            errorInfor_ = ErrorInfo.EI_NOERROR;
            // Handlers receive the error that was cleared, not EI_NOERROR.
            ExecHandler(error);
        }
    }

    //异常处理设置
    public void SetError(ErrorInfo errorInfo)
    {
        Debug.Log("Movie Exception SetError!\t" + errorInfo);
        errorInfor_ = errorInfo;
        // Earlier bits stay set; only the current error is replaced.
        SetErrorMask((int)errorInfor_);
        ExecHandler(errorInfo);
    }

    void ExecHandler(ErrorInfo error)
    {
        for (int i = 0; i < exceptionHandlers.Count; i++)
        {
            exceptionHandlers[i].SetExceptionMode(error);
        }
    }

    void SetErrorMask(int index)
    {
        exceptionMode |= (1 << index);
    }

    //检查某个位的状态是否置反
    public bool HasMask(ErrorInfo error)
    {
        int result = exceptionMode & (1 << (int)error);
        return result > 0;
    }

    //判断除此error 是否存在错误
    public bool HasOtherMask(ErrorInfo error)
    {
        // All bits except this error's are tested. With bits 1 and 3 set and error 1, the result
        // is 8, so it returns true.
        int result = exceptionMode & (~(1 << (int)error));
        return result > 0;
    }
}
