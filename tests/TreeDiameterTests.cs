/*
 * xUnit tests of the tree-diameter program. They rebuild a tree from its pre-order and in-order
 * listings, check the listings Reconstruct prints at each call, and check Height, NumNodesInLevel
 * and Diameter on the result. Parallel runs are turned off for the whole assembly because
 * ConsoleRun swaps the process-wide Console streams.
 */
using System;
using System.Linq;
using ConsoleApplicationTreeDiameter;
using Unit4.CollectionsLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class TreeDiameterTests
    {
        // 1(2(4, 5), 3(-, 6))
        private static BinTreeNode<int> Sample()
        {
            // Root 1 splits the in-order listing into 4 2 5 and 3 6, which gives 1(2(4, 5), 3(-,
            // 6)).
            return Program.Reconstruct(new[] { 1, 2, 4, 5, 3, 6 }, new[] { 4, 2, 5, 1, 3, 6 });
        }

        [Fact]
        public void MainPrintsWidestLevelOfRandomTree()
        {
            string printed = ConsoleRun.Main(typeof(Program), Environment.NewLine);
            Assert.InRange(int.Parse(printed.Trim()), 1, 4);
        }

        [Fact]
        public void ReconstructSplitsEachListingAroundItsRoot()
        {
            BinTreeNode<int> tree = null;
            string printed = ConsoleRun.Capture(() => tree = Sample());
            // Each call prints its pre-order line, its in-order line and a blank line, with
            // parents before children and left before right. The empty left part of node 3 shows
            // as three empty lines, while the leaves 4, 5 and 6 print nothing for their children.
            string[] expected = {
                "1 2 4 5 3 6 ", "4 2 5 1 3 6 ", "",
                "2 4 5 ", "4 2 5 ", "",
                "4 ", "4 ", "",
                "5 ", "5 ", "",
                "3 6 ", "3 6 ", "",
                "", "", "",
                "6 ", "6 ", "" };
            Assert.Equal(expected, printed.Split(new[] { Environment.NewLine }, StringSplitOptions.None)
                .Take(expected.Length));
            Assert.NotNull(tree.GetLeft().GetLeft());
            Assert.NotNull(tree.GetLeft().GetRight());
            Assert.Null(tree.GetRight().GetLeft());
            Assert.NotNull(tree.GetRight().GetRight());
        }

        [Fact]
        public void DiameterHeightAndLevelCounts()
        {
            BinTreeNode<int> tree = null;
            ConsoleRun.Capture(() => tree = Sample());
            // Height counts edges, so leaf 4 at depth 2 gives 2. Levels are numbered from 0 at the
            // root.
            Assert.Equal(2, Program.Height(tree));
            Assert.Equal(1, Program.NumNodesInLevel(tree, 0));
            Assert.Equal(2, Program.NumNodesInLevel(tree, 1));
            Assert.Equal(3, Program.NumNodesInLevel(tree, 2));
            Assert.Equal(3, Program.Diameter(tree));
        }

        [Fact]
        public void LeafAndEmptyListings()
        {
            BinTreeNode<int> leaf = null, none = null;
            // Empty listings give a null tree rather than throwing, and a single value gives a
            // leaf of height 0.
            ConsoleRun.Capture(() => { leaf = Program.Reconstruct(new[] { 9 }, new[] { 9 }); none = Program.Reconstruct(new int[0], new int[0]); });
            Assert.Equal(0, Program.Height(leaf));
            Assert.Equal(1, Program.Diameter(leaf));
            Assert.Null(none);
        }
    }
}
