/*
 * Builds a binary tree whose shape is set entirely by the caller. Values are placed by explicit
 * left or right insertion and never by comparison, even though T must be comparable. The insert
 * methods splice a new node between a node and its existing child. The traversals read the
 * resulting shape lazily in pre-order, in-order, post-order or level order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quatemex.Base
{
	public class BinaryTree<T>
		where T : IComparable
	{
		public BinaryTree(T value)
		{
			Value = value;
		}

		public T Value { get; }

		public BinaryTree<T> LeftChild { get; private set; }

		public BinaryTree<T> RightChild { get; private set; }

		public BinaryTree<T> InsertLeft(T value)
		{
			if (LeftChild == null)
			{
				LeftChild = new BinaryTree<T>(value);
			}
			else
			{
				// The old left child moves down under the new node. For example, A with left child
				// B becomes A, then C, then B after InsertLeft(C).
				var newNode = new BinaryTree<T>(value) {LeftChild = LeftChild};
				LeftChild = newNode;
			}

			return LeftChild;
		}

		public BinaryTree<T> InsertRight(T value)
		{
			if (RightChild == null)
			{
				RightChild = new BinaryTree<T>(value);
			}
			else
			{
				// Same splice on the right: the old right child becomes the new node's right
				// child.
				var newNode = new BinaryTree<T>(value) {RightChild = RightChild};
				RightChild = newNode;
			}

			return RightChild;
		}

		public IEnumerable<T> PreOrder()
		{
			yield return Value;

			foreach (var item in LeftChild?.PreOrder() ?? Enumerable.Empty<T>())
			{
				yield return item;
			}

			foreach (var item in RightChild?.PreOrder() ?? Enumerable.Empty<T>())
			{
				yield return item;
			}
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

		/// <summary>
		/// A queue yields level order, visiting the left child before the right on each level.
		/// </summary>
		public IEnumerable<T> BreadthFirstSearch()
		{
			var queue = new Queue<BinaryTree<T>>();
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
	}
}
