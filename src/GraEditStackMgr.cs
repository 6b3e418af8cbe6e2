/*
 * Elements are undone strictly newest first. Redo puts back the element undone last, so the redo
 * list works as a stack. The list is emptied by Clear, which ReloadCanvas calls.
 */
using System;
using System.Collections;
using GraEditor.Elements;

namespace GraEditor
{
	/// <summary>
	/// Undo takes the newest element off the canvas onto the redo list; Redo puts it back.
	/// </summary>
	public class GraEditStackMgr
	{
		#region 成员变量
		private static GraEditStackMgr instance;
		private ArrayList graRedoList = new ArrayList();
		#endregion

		#region 属性
		public static GraEditStackMgr Instance
		{
			get
			{
				if (instance == null)
					instance = new GraEditStackMgr();
				return instance;
			}
		}

		public ArrayList GraRedoList
		{
			get { return graRedoList; }
		}
		#endregion

		#region 方法
		public void Undo()
		{
			ArrayList list = Canvas.Instance.GraList;
			if (list.Count == 0) return;
			// AddGra appends, so the element at the end of the list is the one drawn last.
			graRedoList.Add(list[list.Count - 1]);
			list.RemoveAt(list.Count - 1);
			Canvas.Instance.IsModified = true;
			Canvas.Instance.Update();
		}

		public void Redo()
		{
			if (graRedoList.Count == 0) return;
			GraElement gra = (GraElement)graRedoList[graRedoList.Count - 1];
			graRedoList.RemoveAt(graRedoList.Count - 1);
			// AddGra appends the element again, marks the canvas modified and repaints. With
			// elements A, B and C, two undos leave the redo list as C, B, and Redo then puts B
			// back.
			Canvas.Instance.AddGra(gra);
		}

		public void Clear()
		{
			graRedoList.Clear();
		}
		#endregion
	}
}
