/*
 * Mutable integer pair; GridPositions uses (-1, -1) to mean no cell.
 */
using UnityEngine;

public class Point
{
    public int	x	= 0;
    public int	y   = 0;

    public Point ()
    {
    }
}
