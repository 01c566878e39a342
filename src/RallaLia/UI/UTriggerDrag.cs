/*
 * A trigger component with no members of its own, so it acts exactly like UTriggerBase.
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace RallaLia.UI
{
	public class UTriggerDrag : UTriggerBase
	{

	}
}
