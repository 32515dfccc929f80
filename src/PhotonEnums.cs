/// <summary>
/// Enumerations for the Photon networking layer: cloud region, connection state, custom
/// authentication, join and matchmaking modes, which rigidbody and transform parts to serialize,
/// log level, message targets, view synchronization and PlayMaker variable types.
/// </summary>
public enum CloudServerRegion
{
    EU,
    US,
    Asia,
    Japan,
}

public enum ConnectionState
{
    Disconnected,
    Connecting,
    Connected,
    Disconnecting,
    InitializingApplication,
}

/// <summary>
/// Byte-backed with explicit values, and None sits at 255, the largest byte, apart from the low
/// provider numbers.
/// </summary>
public enum CustomAuthenticationType : byte
{
    Custom = 0,
    Steam = 1,
    Facebook = 2,
    None = 255,
}

/// <summary>
/// Internal, so unlike the other enumerations here it is visible only inside its own assembly.
/// </summary>
internal enum JoinType
{
    CreateGame,
    JoinGame,
    JoinRandomGame,
}

/// <summary>
/// Explicit byte values 0 to 2 keep the numbers fixed even if members are reordered.
/// </summary>
public enum MatchmakingMode : byte
{
    FillRoom = 0,
    SerialMatching = 1,
    RandomMatching = 2,
}

public enum OnSerializeRigidBody
{
    OnlyVelocity,
    OnlyAngularVelocity,
    All,
}

public enum OnSerializeTransform
{
    OnlyPosition,
    OnlyRotation,
    OnlyScale,
    PositionAndRotation,
    All,
}

public enum PhotonLogLevel
{
    ErrorsOnly,
    Informational,
    Full,
}

public enum PhotonTargets
{
    All,
    Others,
    MasterClient,
    AllBuffered,
    OthersBuffered,
}

public enum ViewSynchronization
{
    Off,
    ReliableDeltaCompressed,
    Unreliable,
}

public enum PlayMakerPhotonVarTypes
{
    Bool,
    Int,
    Float,
    String,
    Vector2,
    Vector3,
    Quaternion,
    Rect,
    Color,
}
