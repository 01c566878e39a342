/// <summary>
/// Sets no property builders, and its Build override does nothing, not even the base build.
/// </summary>
public class InteractLogEntity : LogEntity
{
    public InteractLogEntity()
    {
    }

    public override void Build(string eventID,PagePerStruct pStruct)
    {
    }


}
