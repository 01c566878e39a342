/*
 * Subclasses ListDataBasePanel without adding or overriding any members.
 */
using UnityEngine;
using RallaLia;

public class RecommendPanel : ListDataBasePanel
{



}
