/*
 * Drives the recycling list views directly on the shared game: a LoopScrollView with four views
 * over up to twenty rows, and a GridLoopScrollView of two columns with two visible rows. Each data
 * item is a Row holding its index N, so the callbacks can record which item each reused view is
 * bound to. A scroll is made by moving the list's transform and running frames through the
 * fixture's session. The recorded items are then compared with the window of items that should be
 * in sight.
 */
using System.Collections.Generic;
using System.Linq;
using FensaVel.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Being in the game collection, these tests share one GameFixture with the other
    /// game-collection classes, and xUnit does not run them in parallel with each other.
    /// </summary>
    [Collection("game")]
    public class ListTests
    {
        private readonly GameFixture _game;

        public ListTests(GameFixture game)
        {
            _game = game;
        }

        /// <summary>
        /// The index stored here lets a callback report the position of the item a view was given.
        /// </summary>
        private class Row : LoopItemData
        {
            public int N;
        }

        /// <summary>
        /// Builds count rows numbered 0 to count - 1, all typed as LoopItemData as
        /// CommonInitOrReset takes them.
        /// </summary>
        private static List<LoopItemData> Rows(int count)
        {
            return Enumerable.Range(0, count).Select(n => (LoopItemData)new Row { N = n }).ToList();
        }

        [Fact]
        public void EachRecycledViewShowsTheDataItemAtItsPlaceAfterAScrollOrARefresh()
        {
            var list = new GameObject("list").AddComponent<LoopScrollView>();
            list.itemPrefab = new GameObject("row");
            list.viewCount = 4;
            // Keyed by the view's widget, so a rebound view overwrites its old index instead of
            // adding an entry. The values are then the indices the views currently hold.
            var shown = new Dictionary<GameObject, int>();
            var inits = 0;
            LoopScrollView.ItemInitDelegate init = (view, data) => { inits++; shown[view.widget] = ((Row)data).N; };

            list.CommonInitOrReset(Rows(20), init);
            Assert.Equal(new[] { 0, 1, 2, 3 }, shown.Values.OrderBy(n => n));

            // Two and a half items down: the two views that left the top show items 4 and 5.
            inits = 0;
            // Each row is 100 units tall, as the position check below shows. y = 250 is therefore
            // two and a half rows down: items 0 and 1 leave the top, and their two views are
            // rebound to items 4 and 5.
            list.transform.localPosition = new Vector3(0, 250, 0);
            _game.Session.RunFrames(0.05f);
            Assert.Equal(2, inits);
            Assert.Equal(new[] { 2, 3, 4, 5 }, shown.Values.OrderBy(n => n));
            // Each view sits at its item's index times -100, e.g. item 5 at y = -500.
            Assert.All(shown, pair => Assert.Equal(-pair.Value * 100f, pair.Key.transform.localPosition.y));

            // A refresh that keeps the place, with fewer items: the last ones in sight, every view bound anew.
            inits = 0;
            // The false argument keeps the scroll place. With only five rows the window 2–5 no
            // longer fits, so the list shows the last four items, 1–4, and rebinds all four views.
            list.CommonInitOrReset(Rows(5), init, false);
            Assert.Equal(4, inits);
            Assert.Equal(new[] { 1, 2, 3, 4 }, shown.Values.OrderBy(n => n));

            // A refresh that resets goes back to the first item; the unused view is hidden.
            list.CommonInitOrReset(Rows(3), init);
            // Only active widgets are counted: with three rows the fourth view keeps its old entry
            // in the dictionary but is hidden.
            Assert.Equal(new[] { 0, 1, 2 }, shown.Where(p => p.Key.activeSelf).Select(p => p.Value).OrderBy(n => n));
            Assert.Equal(0f, list.transform.localPosition.y);
        }

        [Fact]
        public void AGridGivesTheViewsOfRowsLeavingSightToTheRemoveCallback()
        {
            var grid = new GameObject("grid").AddComponent<GridLoopScrollView>();
            grid.itemPrefab = new GameObject("cell");
            grid.MaxColumn = 2;
            grid.viewRows = 2;
            var datas = new Dictionary<GridLoopScrollView.GridIndex, LoopItemData>();
            // GridIndex(i % 2, i / 2) lays seven items over two columns and four rows, e.g. item 5
            // at column 1, row 2. The last row holds only item 6.
            for (int i = 0; i < 7; i++) datas.Add(new GridLoopScrollView.GridIndex(i % 2, i / 2), new Row { N = i });
            var shown = new HashSet<int>();

            // The first callback adds an item as its cell is bound and the second, the remove
            // callback, drops it. The shown set thus holds the items of the rows in sight.
            grid.InitOrReset(datas, (cell, data) => shown.Add(((Row)data).N), (cell, data) => shown.Remove(((Row)data).N));
            Assert.Equal(new[] { 0, 1, 2, 3 }, shown.OrderBy(n => n));

            grid.transform.localPosition = new Vector3(0, 250, 0);
            _game.Session.RunFrames(0.05f);
            // After the 250-unit scroll only items 4, 5 and 6 remain, so the cells of rows 0 and 1
            // went to the remove callback.
            Assert.Equal(new[] { 4, 5, 6 }, shown.OrderBy(n => n));
        }
    }
}
