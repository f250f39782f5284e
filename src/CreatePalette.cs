/*
 * Holds one public integer, MixedColorCount, and has no behaviour of its own.
 */
using UnityEngine;

public class CreatePalette : MonoBehaviour
{
	public int MixedColorCount;
}
