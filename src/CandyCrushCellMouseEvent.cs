using EduUtils.Events;

/// <summary>
/// The mouse event is typed to the grid cell, so handlers receive the clicked CandyCrushCell
/// directly.
/// </summary>
public class CandyCrushCellMouseEvent : GenericMouseEvent<CandyCrushCell>
{
}
