/*
 * Holds selected nodes twice: a list keeps the order they were added for indexing and enumeration,
 * and a dictionary, whose int values go unused, answers Contains without scanning. Every change
 * goes to both.
 */
using System.Collections;
using System.Collections.Generic;

namespace Zenvodor.Controls
{
	public class NodesSelection : IEnumerable
	{
		private List<Node> nodes = new List<Node>();
		private Dictionary<Node, int> nodesMap = new Dictionary<Node, int>();

		public void Clear()
		{
			nodes.Clear();
			nodesMap.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return nodes.GetEnumerator();
		}

		public Node this[int index]
		{
			get { return nodes[index]; }
		}

		public int Count
		{
			get { return nodes.Count; }
		}

		public void Add(Node node)
		{
			nodes.Add(node);
			nodesMap.Add(node, 0);
		}

		public void Remove(Node node)
		{
			nodes.Remove(node);
			nodesMap.Remove(node);
		}

		public bool Contains(Node node)
		{
			return nodesMap.ContainsKey(node);
		}

		public IList<Node> GetSortedNodes()
		{
			SortedList<string, Node> sortedList = new SortedList<string, Node>();
			foreach (Node node in nodes)
			{
				// Orders by GetId with the default string comparer; two nodes with the same id
				// make Add throw.
				sortedList.Add(node.GetId(), node);
			}
			return sortedList.Values;
		}
	}
}
