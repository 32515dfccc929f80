/*
 * Enumerations for Poly2Tri triangulation: point orientation, algorithm choice and triangulation
 * mode.
 */
namespace Poly2Tri
{
    public enum Orientation
    {
        CW,
        CCW,
        Collinear,
    }

    public enum TriangulationAlgorithm
    {
        DTSweep,
    }

    public enum TriangulationMode
    {
        Unconstrained,
        Constrained,
        Polygon,
    }
}
