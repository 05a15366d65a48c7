/*
 * Checks the ordered BinarySearchTree and the plain BinaryTree against hand-built shapes,
 * comparing all four traversal orders and removing nodes with two, one or no children. Both trees
 * start from a root value passed to the constructor.
 */
using System.Linq;
using Quatemex.Base;
using Xunit;

namespace Quatemex.Tests.Base
{
    public class TreeTests
    {
        [Fact]
        public void BinarySearchTreeKeepsOrderThroughInsertAndRemove()
        {
            // Inserting into root 8 puts 3 and 10 below it, 1 and 6 under 3, 14 under 10, and 4
            // and 7 under 6. The expected orders follow from that shape.
            var tree = new BinarySearchTree<int>(8);
            foreach (var value in new[] { 3, 10, 1, 6, 14, 4, 7 })
                tree.Insert(value);

            Assert.Equal(new[] { 1, 3, 4, 6, 7, 8, 10, 14 }, tree.InOrder());
            Assert.Equal(new[] { 8, 3, 1, 6, 4, 7, 10, 14 }, tree.PreOrder());
            Assert.Equal(new[] { 1, 4, 7, 6, 3, 14, 10, 8 }, tree.PostOrder());
            Assert.Equal(new[] { 8, 3, 10, 1, 6, 14, 4, 7 }, tree.BreadthFirstSearch());
            Assert.Equal(1, tree.Minimum());
            Assert.Equal(14, tree.Maximum());
            Assert.True(tree.Exists(6));

            // 3 has two children, so this is the two-child removal. 5 was never inserted, so
            // Remove reports false.
            Assert.True(tree.Remove(3));
            Assert.False(tree.Remove(5));
            Assert.False(tree.Exists(3));
            Assert.True(tree.Remove(10));
            Assert.True(tree.Remove(1));
            Assert.Equal(new[] { 4, 6, 7, 8, 14 }, tree.InOrder());

            var rightOnly = new BinarySearchTree<int>(1);
            rightOnly.Insert(2);
            rightOnly.Insert(3);
            // Removing a root that has only a right child, or only a left child, promotes that
            // child.
            Assert.True(rightOnly.Remove(1));
            Assert.Equal(new[] { 2, 3 }, rightOnly.InOrder());

            var leftOnly = new BinarySearchTree<int>(5);
            leftOnly.Insert(3);
            Assert.True(leftOnly.Remove(5));
            Assert.Equal(new[] { 3 }, leftOnly.InOrder());
            // A tree reduced to one node keeps it: Remove returns false and the node stays.
            Assert.False(leftOnly.Remove(3));
            Assert.Equal(new[] { 3 }, leftOnly.InOrder());
        }

        [Fact]
        public void BinaryTreeInsertPushesTheOldChildDown()
        {
            var tree = new BinaryTree<string>("root");
            // Inserting on a side that already has a child puts the old child below the new node
            // on the same side. Root.left becomes a with b as its left child, and root.right
            // becomes d with c as its right child.
            tree.InsertLeft("b");
            tree.InsertLeft("a");
            tree.InsertRight("c");
            tree.InsertRight("d");

            Assert.Equal(new[] { "root", "a", "b", "d", "c" }, tree.PreOrder());
            Assert.Equal(new[] { "b", "a", "root", "d", "c" }, tree.InOrder());
            Assert.Equal(new[] { "b", "a", "c", "d", "root" }, tree.PostOrder());
            Assert.Equal(new[] { "root", "a", "d", "b", "c" }, tree.BreadthFirstSearch());
        }
    }
}
