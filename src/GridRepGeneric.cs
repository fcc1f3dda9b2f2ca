/*
 * Gives the generic grid a concrete cell type, which holds an ObjectSequence and an animating
 * flag.
 */
using System;
using UnityEngine;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Common;
using EduUtils.Interface;

[Serializable]
public class CandyCrushCellArray : MultiDimensionalArray<CandyCrushCell>
{
    public CandyCrushCellArray(int size) : base(size)
    {
    }
}

public class CandyCrushCell : MonoBehaviour
{
    public ObjectSequence candySequence;
    public bool animating;

}

public class CandyCrushGrid : GridRepGenereic<CandyCrushCell, CandyCrushCellArray>
{

}
