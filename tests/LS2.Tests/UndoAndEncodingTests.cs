using System;
using LS2.Class;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LS2.Tests
{
    public class UndoAndEncodingTests
    {
        private static EditorItems Snapshot(int x)
        {
            EditorItems items = new EditorItems();
            items.AddItem(7001, x, 0, 10, 10, "t", "t");
            return items;
        }

        [Fact]
        public void UndoManagerStepsBackAndForward()
        {
            UndoManager undo = new UndoManager();
            undo.Back(Snapshot(1));
            undo.Back(Snapshot(2));
            undo.Back(Snapshot(3));
            Assert.Equal(3, undo.Count);
            Assert.Equal(2, undo.Prior()[0].X);
            Assert.Equal(3, undo.Next()[0].X);

            UndoManager single = new UndoManager();
            single.Back(Snapshot(1));
            Assert.Null(single.Prior());
        }
    }
}
