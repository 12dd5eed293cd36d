// Stand-in for UnityEngine.LineRenderer: the points of a line; nothing is drawn.
namespace UnityEngine
{
    public class LineRenderer : Component
    {
        public Vector3[] Positions = new Vector3[0];

        public void SetPositions(Vector3[] positions)
        {
            Positions = (Vector3[])positions.Clone();
        }
    }
}
