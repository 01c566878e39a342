/*
 * Uses ListDataDoubleRollPanel's two-renderer rolling pages unchanged, adding no members.
 */
using UnityEngine;
using UnityEngine.UI;
using RallaLia;

public class MovieListPanel : ListDataDoubleRollPanel
{

}
