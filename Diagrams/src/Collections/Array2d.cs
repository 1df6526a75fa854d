using System;
using System.Collections;

namespace Diagrams.Collections 
{
	/// <summary>
	/// Represents a two dimensional array based on .Net class ArrayList
	/// <seealso cref="ArrayList" />
	/// </summary>
	internal class Array2D
	{
		/// <summary>
		/// An index operator whitch allow elements to be accessed directly like a two dimensional array
		/// </summary>
		public object this[int index1, int index2]
		{
			get 
			{
				if (index1 > head.Count || index2 > ((ArrayList)head[0]).Count) throw(new ArgumentOutOfRangeException());
				return ((ArrayList)head[index1])[index2];
			}
			set 
			{
				if (index1 > head.Count || index2 > ((ArrayList)head[0]).Count) throw(new ArgumentOutOfRangeException());
				((ArrayList)head[index1])[index2] = value;
			}
		}

		/// <summary>
		/// Gets the number of colums
		/// </summary>
		public int Colums
		{
			get { return colums; }
		}

		/// <summary>
		/// Gets the number of rows
		/// </summary>
		public int Rows
		{
			get { return rows; }
		}

		/// <summary>
		/// Creates an empty 2D array. Rows and Columns must be added manually (e.g. Array2D.AddRow() )
		/// </summary>
		public Array2D() 
		{
			head = new ArrayList();
			this.colums = 0;
			this.rows = 0;
		}

		/// <summary>
		/// Creates a 2D array with a given amount of rows and Columns
		/// </summary>
		/// <param name="x">number of colums</param>
		/// <param name="y">number of rows</param>
		public Array2D( int x, int y ) 
		{
			head = new ArrayList();
			this.colums = x;
			this.rows = y;
			for(int i = 0; i < colums;i++) 
			{
				head.Add(new ArrayList());
				for (int j = 0; j < y; j++)
					((ArrayList)head[i]).Add(new object());
			}
		}

		/// <summary>
		/// Adds a new column to the array. All entries are set to the default value.
		/// </summary>
		public void AddColum()
		{
			ArrayList a = new ArrayList();
			for(int i = 0; i < rows;i++)
			{
				// Each new cell gets its own new object() rather than null, and the constructor
				// fills its cells the same way.
				a.Add(new object());
			}
			head.Add(a);
			++colums;
		}

		/// <summary>
		/// Removes the last column.
		/// </summary>
		public ArrayList RemoveLastColum()
		{
			// With no columns, head[-1] throws ArgumentOutOfRangeException before the count
			// changes.
			ArrayList temp = (ArrayList) head[head.Count-1];
			head.Remove(temp);
			--colums;
			return temp;
		}

		/// <summary>
		/// Adds a new row to the array. All entries are set to the default value.
		/// </summary>
		public void AddRow()
		{
			// With zero columns the loop does nothing but rows still grows, so a later AddColum
			// builds a column that already has that many cells.
			foreach (ArrayList a in head)
				a.Add(new object());
			++rows;
		}

		/// <summary>
		/// Removes the last row
		/// </summary>
		public ArrayList RemoveLastRow()
		{
			// The returned list holds the removed cell of each column, in column order.
			ArrayList temp = new ArrayList();
			foreach (ArrayList a in head)
			{
				temp.Add(a[a.Count-1]);
				a.RemoveAt(a.Count-1);
			}
			--rows;
			return temp;
		}

		/// <summary>
		/// Each entry of head is one column, itself an ArrayList holding that column's cells by row
		/// index, so the indexer takes the column first and the row second.
		/// </summary>
		private ArrayList head;
		private int colums, rows;
	}
}
