/*
 * An array of doubles used both as a stack and as a queue. Push adds at the top, Pop takes from
 * the top, Dequeue takes from the bottom, and the indexer counts from the bottom. Whenever a
 * removal empties it, both indices reset, so the array is reused from the start.
 */
using System;
namespace TextSupport
{
	internal class DoubleStack
	{
		private bool zeroWhenEmpty;
		private double[] items;
		private int top;
		private int bottom;
		public DoubleStack(): this(128)
		{
		}
		public DoubleStack(int capacity): this(capacity, false)
		{
		}
		public DoubleStack(int capacity, bool zeroWhenEmpty)
		{
			this.items = new double[capacity];
			this.top = -1;
			this.bottom = 0;
			this.zeroWhenEmpty = zeroWhenEmpty;
		}
		public int Count
		{
			get
			{
				return this.top - this.bottom + 1;
			}
		}
		public void Push(double value)
		{
			// Capacity grows by 128 slots at a time, copying the old contents.
			if (this.top + 1 >= this.items.Length)
			{
				double[] array = new double[this.items.Length + 128];
				Array.Copy(this.items, 0, array, 0, this.items.Length);
				this.items = array;
			}
			this.top++;
			this.items[this.top] = value;
		}
		public double Peek()
		{
			if (this.Count == 0)
			{
				if (this.zeroWhenEmpty)
				{
					return 0.0;
				}
				throw new InvalidOperationException("Invalid pop operation. Stack is empty.");
			}
			else
			{
				return this.items[this.top];
			}
		}
		/// <summary>
		/// Unlike Peek, Pop returns 0 on an empty stack whatever zeroWhenEmpty says.
		/// </summary>
		public double Pop()
		{
			if (this.Count == 0)
			{
				return 0.0;
			}
			double result = this.items[this.top];
			this.top--;
			if (this.Count == 0)
			{
				this.Clear();
			}
			return result;
		}
		public double Dequeue()
		{
			double result = 0.0;
			if (this.Count == 0)
			{
				throw new InvalidOperationException("Invalid pop operation. Stack is empty.");
			}
			result = this.items[this.bottom];
			this.bottom++;
			if (this.Count == 0)
			{
				this.Clear();
			}
			return result;
		}
		public void Clear()
		{
			this.top = -1;
			this.bottom = 0;
		}
		public double this[int index]
		{
			get
			{
				// The index is not checked against Count; index 0 is the oldest remaining item.
				return this.items[index + this.bottom];
			}
		}
		/// <summary>
		/// Rolls the top count items by shift places, giving the same result as the PostScript roll
		/// operator. With a b c on top, (3, 1) gives c a b and (3, -1) gives b c a. A shift of 4
		/// with a count of 3 acts as a shift of 1.
		/// </summary>
		public void Rotate(int count, int shift)
		{
			if (count == 0 || shift == 0 || shift % count == 0)
			{
				return;
			}
			shift %= count;
			double[] array = new double[count];
			if (shift > 0)
			{
				int target = shift;
				for (int i = 0; i < count; i++)
				{
					array[target] = this.items[this.top - count + 1 + i];
					target++;
					if (target >= array.Length)
					{
						target = 0;
					}
				}
			}
			else
			{
				int target2 = array.Length + shift - 1;
				for (int j = count - 1; j >= 0; j--)
				{
					array[target2] = this.items[this.top - (count - 1 - j)];
					target2--;
					if (target2 < 0)
					{
						target2 = array.Length - 1;
					}
				}
			}
			Array.Copy(array, 0, this.items, this.top - array.Length + 1, array.Length);
		}
	}
}
