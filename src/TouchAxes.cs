/*
 * Declares the two touch axes: horizontal and vertical.
 */
using UnityEngine;

public enum TouchAxes { Horizontal, Vertical }
