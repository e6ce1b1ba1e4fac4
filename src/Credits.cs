/*
 * Declares Credits as a Menu subclass adding no members of its own.
 */
using UnityEngine;

public class Credits : Menu
{
}
