/// <summary>
/// Callback signature that receives an EqptSlot and returns nothing.
/// </summary>
public delegate void DelOnEqptSlot(EqptSlot slot);
