// Unity stand-in: holds a mesh (no geometry here).
namespace UnityEngine;

public class MeshFilter : Component
{
}
