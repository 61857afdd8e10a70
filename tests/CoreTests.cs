/*
 * Checks two parts in isolation. GridPositions maps a point on the screen to a board cell, and
 * LitJson's OrderedDictionaryEnumerator walks its entries. Both tests run on a freshly built scene
 * from the Play base.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Xunit;

public class CoreTests : Play
{
	[Fact]
	public void GridPositionFindsTheCellWithinHalfAStepAndSkipsHolesAndBlocks()
	{
		// A new all-zero descriptor sized to the board, so the grid lookup sees no special cells
		// until the test sets some.
		Board.gridDescriptor = new int[Board.Instance.columns, Board.Instance.rows];
		GridPositions.Init();
		GridPositions.SetPosition(2, 3, 200f, 300f);
		GridPositions.SetPosition(4, 4, 400f, 400f);
		GridPositions.SetPosition(5, 4, 500f, 400f);
		Point near = GridPositions.GetGridPosition(new Vector2(230f, 280f));
		Assert.Equal(new[] { 2, 3 }, new[] { near.x, near.y });
		Board.gridDescriptor[4, 4] = -1;
		Board.gridDescriptor[5, 4] = 5;
		// With cell 4,4 set to -1 and cell 5,4 set to 5, a point 10 units from 4,4 finds no cell
		// at all.
		Point skipped = GridPositions.GetGridPosition(new Vector2(410f, 400f));
		Assert.Equal(new[] { -1, -1 }, new[] { skipped.x, skipped.y });
		Point none = GridPositions.GetGridPosition(new Vector2(260f, 300f));
		// Here the point is 60 units from cell 2,3, which is outside the reach that found it at 30
		// and 20 units.
		Assert.Equal(new[] { -1, -1 }, new[] { none.x, none.y });
	}

	[Fact]
	public void OrderedDictionaryEnumeratorWalksEntriesInOrder()
	{
		List<KeyValuePair<string, JsonData>> entries = new List<KeyValuePair<string, JsonData>>
		{
			new KeyValuePair<string, JsonData>("b", new JsonData(1)),
			new KeyValuePair<string, JsonData>("a", new JsonData(2))
		};
		// Entries come out in list order, b before a, and not sorted by key.
		IDictionaryEnumerator walk = new LitJson.OrderedDictionaryEnumerator(entries.GetEnumerator());
		List<string> seen = new List<string>();
		while (walk.MoveNext())
		{
			DictionaryEntry entry = (DictionaryEntry)walk.Current;
			seen.Add(entry.Key + "=" + (int)(JsonData)entry.Value);
		}
		Assert.Equal(new[] { "b=1", "a=2" }, seen);
	}
}
