/*
 * Ranks water quality levels, with higher values meaning better quality.
 */
using UnityEngine;

public enum WaterQuality { High = 2, Medium = 1, Low = 0 }
