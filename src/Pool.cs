/*
 * Adds nothing to ElementsPool and only gives it this class name.
 */
using UnityEngine;

public class Pool : ElementsPool
{
}
