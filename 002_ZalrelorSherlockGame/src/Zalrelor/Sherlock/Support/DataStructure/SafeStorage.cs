/*
 * Keeps a list that callbacks can change while ForEach walks it. ForEach copies the list into a
 * snapshot and steps through it by index. RemoveAt deletes the same item from the snapshot and
 * shifts the cursor and length to match. Clear pushes the cursor to the end so the loop stops.
 * Items added mid-loop are visited only on the next ForEach.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Zalrelor.UnityCoreLib.Core.Logger;

namespace Zalrelor.Sherlock.Support.DataStructure {
	////原理: Add/Remove妥善处理非ForEach内的引用，ForEach期间，Add/Remove也直接引用原表，但内部和ForEach处理的引用则是_currentList副本
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public class SafeStorage<T> {
		[SuppressMessage("ReSharper", "NotAccessedField.Local")]
		private readonly List<T> _list = new List<T>();

		private readonly List<T> _currentList = new List<T>();

		private bool _inForEach;

		private int _currentLen;
		private int _currentIndex;

		public void Add(T item) {
			this._list.Add(item);
		}

		public void Clear() {
			this._list.Clear(); //要么被停止要么在ForEach之外，与ForEach内无关，不需要处理_currentList
			this._currentIndex = this._currentLen; //只要一个Clear，其实循环中止
		}

		public bool Contains(T item) {
			return this._list.Contains(item);
		}

		public bool Remove(T item) {
			int index = this._list.IndexOf(item);
			if (index != -1) {
				this.RemoveAt(index);
				return true;
			}

			return false;
		}

		public int Count => this._list.Count;

		public int IndexOf(T item) {
			return this._list.IndexOf(item);
		}

		public void RemoveAt(int index) {
			//_updateList减掉的项，不一定都存在于_currentList，ForEach可能刚进入，正在update中
			T value = this._list[index];
			this._list.RemoveAt(index);

			if (this._currentLen != 0) ////ForEach中，_currentList只记录了循环開始前的列表項，可能同些項刚剛被ForEach過，需要處理ForEach已过項的迭代序号
			{
				int iCurrent = this._currentList.IndexOf(value);
				if (iCurrent != -1) {
					this._currentList.RemoveAt(iCurrent);
					// Example: the snapshot is [A,B,C] while B (index 1) is being visited.
					// Removing A gives [B,C] and index 0, so the increment after the callback
					// lands on C. Removing B itself also lands on C.
					if (iCurrent <= this._currentIndex)
						this._currentIndex--; //_currentIndex指向最后一个ForEach过的项，之前的项被减掉，索引需要跟着减
					this._currentLen--;
				}
			}
		}

		public void ForEach(Action<T> action) {
			// A nested call would refill and reset the shared snapshot and cursor, so it is
			// refused.
			if (this._inForEach) throw new InvalidOperationException("SafeStorage already in ForEach");
			this._inForEach = true;
			List<T> updateList = this._currentList; //ForEach期间_list被Remove时，同步修改_currentList副本
			updateList.AddRange(this._list);
			
			int startLen;
			// startLen is kept only so the error log can show the length the loop began with.
			this._currentLen = startLen = updateList.Count; //Clear和Remove会修正这两个值，防止越界
			this._currentIndex = 0;

			//以下使用while，不用foreach，目的在于：
			//ForEach期间，如果_list被修改大小(Remove时，直接影响_list，_currentList同时修改，内部就不考虑对_list的边界影响了)，
			//对于该定义中的循环变量，应已经被修正了(Clear时，将_currentIndex置为_currentLen，Remove时，修正_currentIndex和_currentLen)
			while (this._currentIndex < this._currentLen) {
				try {
					action(updateList[this._currentIndex]); //始终试图读取_currentList的位置
				} catch (ArgumentOutOfRangeException e) {
					ULog.Error("SafeStorage exception due ForEach: " + e + "\n_currentIndex=" + this._currentIndex +
					           ", _currentLen=" + this._currentLen + ", updateList.Count= " + updateList.Count +
					           ", _updateList.Count= " + this._list.Count + ", startLen=" + startLen);
				} catch (Exception e) {
					ULog.Error("SafeStorage - Exception due ForEach: " + e);
				}

				this._currentIndex++;
			} //循环过程中相应的更新这两个值
			
			updateList.Clear();
			// A zero length tells RemoveAt that no loop is running, so it leaves the snapshot
			// alone.
			this._currentLen = 0;
			this._currentIndex = 0;
			this._inForEach = false;
		}
	}
}
