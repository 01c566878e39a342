/*
 * Page-property builder that ignores its inputs and returns a new, empty dictionary on each call.
 */
using System.Collections.Generic;

public class EmptyPageProperty : PageProperty
{
    public override Dictionary<string, object> Build(string eventID, PagePerStruct json)
    {
        Dictionary<string, object> pageProperty = new Dictionary<string, object>();
        return pageProperty;
    }
}
