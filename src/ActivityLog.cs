/*
 * Builds one activity log record for one event. Each Build overload stamps itemid from the current
 * time through ActivityLogMgr.ConvertDateTimeInt, passes the event id and optional payload on to
 * logInfo, then copies the shared Metadata from the ActivityLogMgr singleton. Each subclass picks
 * the concrete log entity in its constructor and overrides only the overload that matches its
 * payload, PagePerStruct or VoucherStruct.
 */
using System;

public class ActivityLog
{
    public long itemid;//item标识
    public ActivityMetadata metadata;
    public LogEntity logInfo;

    /// <summary>
    /// logInfo must be set before any Build call, because each overload calls it without a null
    /// check. The subclasses set it in their constructors; a plain ActivityLog leaves it null.
    /// </summary>
    public virtual void Build(string eventId)
    {
        itemid = ActivityLogMgr.ConvertDateTimeInt(DateTime.Now);
        logInfo.Build(eventId);
        metadata = SynSingleton<ActivityLogMgr>.Instance.Metadata;
    }

    public virtual void Build(string eventId, PagePerStruct pStruct)
    {
        itemid = ActivityLogMgr.ConvertDateTimeInt(DateTime.Now);
        logInfo.Build(eventId, pStruct);
        metadata = SynSingleton<ActivityLogMgr>.Instance.Metadata;
    }

    public virtual void Build(string eventId, VoucherStruct pStruct)
    {
        itemid = ActivityLogMgr.ConvertDateTimeInt(DateTime.Now);
        logInfo.Build(eventId, pStruct);
        metadata = SynSingleton<ActivityLogMgr>.Instance.Metadata;
    }

}

/// <summary>
/// Each subclass here only sets logInfo in its constructor. Its override calls straight through to
/// the base overload, so the payload type decides which Build fills the entity.
/// </summary>
public class MovieActivityLog : ActivityLog
{
    public MovieActivityLog() : base()
    {
        logInfo = new MovieLogEntity();
    }

    public override void Build(string eventId)
    {
        base.Build(eventId);   
    }
}

public class SubjectEnterActLog : ActivityLog
{
    public SubjectEnterActLog()
        : base()
    {
        logInfo = new SubjectEnterLog();
    }
    public override void Build(string eventId, PagePerStruct pStruct)
    {
        base.Build(eventId, pStruct);
    }
}

public class SubjectClickActLog : ActivityLog
{

    public SubjectClickActLog():
        base()
    {
        logInfo = new SubjectPlayClickLog();
    }
    public override void Build(string eventId, PagePerStruct pStruct)
    {
        base.Build(eventId, pStruct);
    }
}

public class OpenPaymentActLog : ActivityLog
{

    public OpenPaymentActLog()
        : base()
    {
        logInfo = new OpenPaymentLog();
    }
    public override void Build(string eventId, VoucherStruct pStruct)
    {
        base.Build(eventId, pStruct);
    }

}

public class PaymentSuccessActLog : ActivityLog
{
    public PaymentSuccessActLog() : 
        base()
    {
        logInfo = new PaymentSuccessLog();
    }
    public override void Build(string eventId, VoucherStruct pStruct)
    {
        base.Build(eventId, pStruct);
    }
}

public class DownloadAndGetActLog : ActivityLog
{
    public DownloadAndGetActLog() : 
        base()
    {
        logInfo = new DownloadAndGetLog();
    }
    public override void Build(string eventId, PagePerStruct pStruct)
    {
        base.Build(eventId, pStruct);
    }
}

public class PackageClickActLog : ActivityLog
{
    public PackageClickActLog() : 
        base()
    {
        logInfo = new PackageClickLog();
    }
    public override void Build(string eventId, PagePerStruct pStruct)
    {
        base.Build(eventId, pStruct);
    }
}
