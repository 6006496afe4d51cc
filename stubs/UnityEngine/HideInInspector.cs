// Unity stand-in: marks a public field that the scene does not set.
namespace UnityEngine;

public class HideInInspector : System.Attribute
{
}
