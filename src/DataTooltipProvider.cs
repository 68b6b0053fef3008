/*
 * Keeps the last value passed to UpdateData and returns it as the tooltip data.
 */
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;

public class DataTooltipProvider<T> : IToolTipDataProvider<T>
{
    public T contextInfo;
    public T TooltipData => contextInfo;
    public void UpdateData(T data) => contextInfo = data;
}
