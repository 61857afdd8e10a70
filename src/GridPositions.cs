/*
 * Holds a world position for each board cell and finds which cell contains a given point. The
 * static constructor and Init both call initAll, which sizes the array to Board.Instance.columns
 * by rows and zeroes it; SetPosition then fills in the cell centres before GetGridPosition can
 * match anything.
 */
using UnityEngine;

public static class GridPositions
{
    /// <summary>
    /// Indexed [column, row], which matches the x, y order used by SetPosition and GetVector.
    /// </summary>
    private static Vector2[,] positions;


    /// <summary>
    /// The 10 by 10 array is replaced at once by initAll, so Board.Instance must exist on first use
    /// of this class.
    /// </summary>
    static GridPositions()
    {
	    positions = new Vector2[10,10];
        initAll();
    }


    public static Vector2 GetVector(int x, int y)
    {
        return positions[x, y];
    }

    /// <summary>
    /// Must run again whenever the board's dimensions change, since it discards every stored
    /// position.
    /// </summary>
    public static void Init()
    {
        initAll();
    }

    /// <summary>
    /// Returns the first cell, scanning row by row, whose centre lies within Board.halfStep of
    /// worldCoords; if there is none it returns (-1, -1).
    /// </summary>
    public static Point GetGridPosition(Vector2 worldCoords)
    {
        Point gp = new Point();
	gp.x = -1;
	gp.y = -1;

        for (int y = 0; y < Board.Instance.rows; y++)
        {
            for (int x = 0; x < Board.Instance.columns; x++)
            {
		// Cells marked -1 or 5 in gridDescriptor are never matched.
		if(Board.gridDescriptor[x,y] == -1)
			continue;
		if(Board.gridDescriptor[x,y] == 5)
			continue;
                // For example, with halfStep 0.5 and a centre at (1, 2), the point (1.3, 2) is 0.3
                // away and matches.
                if (Mathf.Abs(Vector2.Distance(worldCoords, positions[x, y])) <= Board.halfStep)
                    {
                        gp.x = x;
                        gp.y = y;
                        return gp;
                    }
            }
        }

        return gp;
    }

    public static void SetPosition(int x, int y, float xp, float yp)
    {
        positions[x, y] = new Vector2(xp, yp);
    }

    //=========================================================
    static void initAll()
    {
        // Sizes the array from the board, so indexes outside columns by rows throw.
        positions = new Vector2[Board.Instance.columns, Board.Instance.rows];
	for(int j = 0; j<Board.Instance.rows;j++)
    	{
		for(int i = 0; i<Board.Instance.columns;i++)
		{
			positions[i,j] = new Vector2(0,0);
		}
    	}
    }
}
