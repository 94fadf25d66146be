using System;
using System.Collections.Generic;
using System.Linq;
namespace LS2.Class
{
    /// <summary>
    /// Keeps label snapshots, oldest first. index points at the current snapshot, and redoList
    /// holds undone snapshots with the most recent last.
    /// </summary>
    public class UndoManager : List<EditorItems>
    {
        private int index = 0;//撤消动作总序列
        private int redocount = 0;//重做队列个数


        private List<EditorItems> redoList = new List<EditorItems>();

        public event UndoEvent Onundo;
        /// <summary>
        /// Raises nothing while the list is empty. At index 0 only redo is offered, with redoList
        /// empty only undo, and otherwise both.
        /// </summary>
        private void Printevent()
        {
            UndoOption o = UndoOption.uoNULL;
            if (Count > 0)
            {
                if (index == 0)
                {
                    o = UndoOption.uoRedo;
                }
                else if (redoList.Count == 0)
                {
                    o = UndoOption.uoUndo;
                }
                else if (index > 0)
                {
                    o = UndoOption.uoUndoRedo;
                }

                if (Onundo != null)
                    Onundo(this, o);
            }
        }

        /// <summary>
        /// 保存标签所有操作      
        /// </summary>
        public void Back(EditorItems items)
        {
            // Stores a copy, so later edits to items do not change the saved snapshot.
            EditorItems i = new EditorItems();
            i.Assign(items);
            Add(i);
            // A new edit starts a new branch of history: what was undone can no longer be redone.
            redoList.Clear();
            redocount = 0;
            index = Count - 1;//游标总序列依次加1，下一次撤销时重做的标签下标对应之前序列的标签

            Printevent();
        }

        /// <summary>
        /// 回复上一次操作的标签
        /// </summary>
        /// <param name="sourceitems">撤销的标签</param>
        /// <param name="destitems">当前标签</param>
        public void Resume(EditorItems sourceitems, EditorItems destitems)
        {
            destitems.Clear();
            destitems.Assign(sourceitems);
        }
        /// <summary>
        /// Moves the current snapshot to redoList and returns the one before it. For example, with
        /// [A,B,C] at index 2, C moves to redo and B is returned.
        /// </summary>
        public EditorItems Prior()
        {
            EditorItems items = null;
            if (Count > 0)
            {
                redoList.Add(this[index]);
                redocount++;
                 RemoveAt(index);
                index--;
            }
            // Undoing the only snapshot leaves the list empty. It returns null with no event.
            if (index < 0)
            {
                index = 0;
                return null;
            }
            else
            {
                if (index < Count)
                {
                    Printevent();
                    items = this[index];
                }
                else
                {
                    Printevent();
                    items = null;
                }
            }
            return items;
        }
        /// <summary>
        /// redocount counts undone snapshots. At 0, there is nothing to redo and it returns null.
        /// </summary>
        public EditorItems Next()
        {
            EditorItems items = null;
            redocount--;
            if (redocount < 0)
            {
                redocount = 0;
                return null;
            }
            if (redocount < redoList.Count)
            {
                items = redoList[redocount];
                Add(redoList[redocount]);
                index = Count - 1;
                redoList.RemoveAt(redocount);
                // The event is raised after the snapshot moves back, so it reflects the redo.
                Printevent();
            }
            else
            {
                Printevent();
                return null;
            }
            return items;
        }
        /// <summary>
        /// Steps forward within the kept snapshots, stopping at the last, without touching
        /// redoList.
        /// </summary>
        public EditorItems Next1()
        {
            index++;
            if (index >= Count)
            {
                index = Math.Max(Count - 1, 0);
            }
            if (index < Count)
            {
                Printevent();
                return this[index];

            }
            else
            {
                Printevent();
                return null;
            }
        }
       
    }
}
