using System.Collections.Generic;

namespace Coefficient.Diamond
{
    /// <summary>
    /// Called when files are dropped onto a control registered
    /// with an ExplorerDragDropUtility.
    /// </summary>
    internal delegate void ExplorerDragDropUtilityHook(ExplorerDragDropUtility dragDrop, List<string> files);
}
