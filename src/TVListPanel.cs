/*
 * A ListDataBasePanel subtype with an empty body.
 */
using UnityEngine;

public class TVListPanel : ListDataBasePanel
{
	
}
