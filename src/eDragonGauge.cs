/// <summary>
/// A dragon's gauge has 8 pieces; a full gauge fires.
/// </summary>
public enum eDragonGauge
{
    dragon_Max = 8,
};
