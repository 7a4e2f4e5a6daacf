/// <summary>
/// Declares two enums: node kinds, and slot part kinds where None marks an emptied slot.
/// </summary>
public enum NodeType
{
    Change,
    Split,
    Amp,
    Start
}

namespace Assets.Models
{

    public enum SlotPart
    {
        None,
        Transmitter,
        Receiver,
        Splitter,
        Amplifier,
        Reflector,
        Changer
    }
}
