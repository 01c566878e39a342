/*
 * A ListDataBasePanel subtype that adds no members of its own.
 */
using UnityEngine;

public class OnePicPanel : ListDataBasePanel
{
	

}
