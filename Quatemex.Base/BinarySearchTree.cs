/*
 * Keeps values in a binary search tree where every node is itself a tree: values less than or
 * equal to a node go left, and larger values go right. Insert, FindNode and Remove start at the
 * node they are called on and compare against Value at each step, so they work on any subtree as
 * well as the root. Each traversal comes in two forms: a lazy sequence of values, and a callback
 * that receives nodes. Remove handles a node with two children by copying a neighbouring value
 * into it and then deleting that value from the subtree below.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quatemex.Base
{
	public class BinarySearchTree<T>
		where T : IComparable
	{
		public BinarySearchTree(T value)
		{
			Value = value;
		}

		public T Value { get; private set; }

		public BinarySearchTree<T> LeftChild { get; private set; }

		public BinarySearchTree<T> RightChild { get; private set; }

		/// <summary>
		/// Returns the newly created leaf, not the node Insert was called on.
		/// </summary>
		public BinarySearchTree<T> Insert(T value)
		{
			// Duplicates go left because the test is <=. For example, inserting 5 into a root of 5
			// whose left child is 3 recurses into 3, where 5 > 3 sends it to the right.
			if (value.CompareTo(Value) <= 0 && LeftChild != null)
			{
				return LeftChild.Insert(value);
			}
			if (value.CompareTo(Value) <= 0)
			{
				LeftChild = new BinarySearchTree<T>(value);
				return LeftChild;
			}
			if (value.CompareTo(Value) > 0 && RightChild != null)
			{
				return RightChild.Insert(value);
			}

			RightChild = new BinarySearchTree<T>(value);
			return RightChild;
		}

		public bool Exists(T value)
		{
			return FindNode(value) != null;
		}

		public BinarySearchTree<T> FindNode(T value)
		{
			// Duplicates sit below in the left subtree, and the search stops at the first equal
			// node, so the match nearest this node is returned. Reaching a missing branch yields
			// null.
			if (value.CompareTo(Value) < 0 && LeftChild != null)
			{
				return LeftChild.FindNode(value);
			}
			if (value.CompareTo(Value) > 0 && RightChild != null)
			{
				return RightChild.FindNode(value);
			}
			if (value.CompareTo(Value) == 0)
			{
				return this;
			}
			return null;
		}

		public IEnumerable<T> PreOrder()
		{
			yield return Value;

			// Each level of recursion adds another nested iterator, so a value at depth d passes
			// through d+1 enumerators before the caller sees it.
			foreach (var item in LeftChild?.PreOrder() ?? Enumerable.Empty<T>())
			{
				yield return item;
			}

			foreach (var item in RightChild?.PreOrder() ?? Enumerable.Empty<T>())
			{
				yield return item;
			}
		}

		public void PreOrderTraversal(Action<BinarySearchTree<T>> action)
		{
			action?.Invoke(this);
			LeftChild?.PreOrderTraversal(action);
			RightChild?.PreOrderTraversal(action);
		}

		public IEnumerable<T> InOrder()
		{
			foreach (var item in LeftChild?.InOrder() ?? Enumerable.Empty<T>())
			{
				yield return item;
			}

			yield return Value;

			foreach (var item in RightChild?.InOrder() ?? Enumerable.Empty<T>())
			{
				yield return item;
			}
		}

		public void InOrderTraversal(Action<BinarySearchTree<T>> action)
		{
			LeftChild?.InOrderTraversal(action);
			action?.Invoke(this);
			RightChild?.InOrderTraversal(action);
		}

		public IEnumerable<T> PostOrder()
		{
			foreach (var item in LeftChild?.PostOrder() ?? Enumerable.Empty<T>())
			{
				yield return item;
			}

			foreach (var item in RightChild?.PostOrder() ?? Enumerable.Empty<T>())
			{
				yield return item;
			}

			yield return Value;
		}

		public void PostOrderTraversal(Action<BinarySearchTree<T>> action)
		{
			LeftChild?.PostOrderTraversal(action);
			RightChild?.PostOrderTraversal(action);
			action?.Invoke(this);
		}

		public IEnumerable<T> BreadthFirstSearch()
		{
			// The queue gives level order, with left before right. For 5(3(1), 8), the sequence is
			// 5, 3, 8, 1.
			var queue = new Queue<BinarySearchTree<T>>();
			queue.Enqueue(this);

			while (queue.Count > 0)
			{
				var node = queue.Dequeue();
				yield return node.Value;
				if (node.LeftChild != null)
				{
					queue.Enqueue(node.LeftChild);
				}
				if (node.RightChild != null)
				{
					queue.Enqueue(node.RightChild);
				}
			}
		}

		public void BreadthFirstSearchTraversal(Action<BinarySearchTree<T>> action)
		{
			var queue = new Queue<BinarySearchTree<T>>();
			queue.Enqueue(this);

			while (queue.Count > 0)
			{
				var node = queue.Dequeue();
				action?.Invoke(node);
				if (node.LeftChild != null)
				{
					queue.Enqueue(node.LeftChild);
				}
				if (node.RightChild != null)
				{
					queue.Enqueue(node.RightChild);
				}
			}
		}

		public T Minimum()
		{
			if (LeftChild != null)
			{
				return LeftChild.Minimum();
			}

			return Value;
		}

		public T Maximum()
		{
			if (RightChild != null)
			{
				return RightChild.Maximum();
			}

			return Value;
		}

		private void Clear()
		{
			LeftChild = null;
			RightChild = null;
		}

		public bool Remove(T value)
		{
			return Remove(value, null);
		}

		/// <summary>
		/// parent is null only for the root call. The root, having no parent to hand a child to, takes
		/// its replacement value from a subtree as a node with two children does: the right subtree's
		/// minimum, or the left subtree's maximum when it has only a left child. A root without
		/// children is not removed, and false is returned.
		/// </summary>
		private bool Remove(T value, BinarySearchTree<T> parent)
		{
			// Descends like FindNode but passes this as the parent, so the matching node can
			// relink its parent's pointer to itself.
			if (value.CompareTo(Value) < 0 && LeftChild != null)
			{
				return LeftChild.Remove(value, this);
			}

			if (value.CompareTo(Value) < 0)
			{
				return false;
			}

			if (value.CompareTo(Value) > 0 && RightChild != null)
			{
				return RightChild.Remove(value, this);
			}

			if (value.CompareTo(Value) > 0)
			{
				return false;
			}

			// A non-root node with zero or one child is unlinked by pointing the parent's matching
			// link at its only child or at null. ReferenceEquals decides which side of the parent
			// this node is on.
			if (LeftChild == null && RightChild == null && ReferenceEquals(this, parent?.LeftChild))
			{
				parent.LeftChild = null;
				// Drops the removed node's links so it no longer references nodes that remain in
				// the tree.
				Clear();
			}
			else if (LeftChild == null && RightChild == null && ReferenceEquals(this, parent?.RightChild))
			{
				parent.RightChild = null;
				Clear();
			}
			else if (LeftChild != null && RightChild == null && ReferenceEquals(this, parent?.LeftChild))
			{
				parent.LeftChild = LeftChild;
				Clear();
			}
			else if (LeftChild != null && RightChild == null && ReferenceEquals(this, parent?.RightChild))
			{
				parent.RightChild = LeftChild;
				Clear();
			}
			else if (RightChild != null && LeftChild == null && ReferenceEquals(this, parent?.LeftChild))
			{
				parent.LeftChild = RightChild;
				Clear();
			}
			else if (RightChild != null && LeftChild == null && ReferenceEquals(this, parent?.RightChild))
			{
				parent.RightChild = RightChild;
				Clear();
			}
			else if (LeftChild == null && RightChild == null)
			{
				// A root without children has nothing to take its place, so it stays.
				return false;
			}
			else if (RightChild == null)
			{
				Value = LeftChild.Maximum();
				LeftChild.Remove(Value, this);
			}
			else
			{
				// For example, removing 5 from 5(3, 8(7, 9)) copies 7 into this node, then 8 finds
				// the leaf 7 on its left and unlinks it, leaving 7(3, 8(-, 9)).
				Value = RightChild.Minimum();
				RightChild.Remove(Value, this);
			}
			return true;
		}
	}
}
