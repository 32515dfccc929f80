/// <summary>
/// Enumerations of spline settings: clamping, initial up definition, interpolation kind,
/// orientation, orientation swirl, and the path clone-builder mode.
/// </summary>
public enum CurvyClamping
{
    Clamp,
    Loop,
    PingPong,
}

public enum CurvyInitialUpDefinition
{
    ControlPoint,
    MinAxis,
}

public enum CurvyInterpolation
{
    Linear,
    CatmulRom,
    TCB,
    Bezier,
}

public enum CurvyOrientation
{
    None,
    Tangent,
    ControlPoints,
}

public enum CurvyOrientationSwirl
{
    None,
    Segment,
    Spline,
}

public enum SplinePathCloneBuilderMode
{
    CloneIndividual,
    CloneGroup,
}
