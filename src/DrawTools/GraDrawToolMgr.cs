/*
 * Keeps one tool for each GraDrawType and knows which is active. AddDrawTool must have registered
 * a type before SetActiveTool names it, because the tool is looked up by type alone.
 */
using System;
using System.Collections;

namespace GraEditor.DrawTools
{
    /// <summary>
    /// Holds the registered tools by type and which one is active.
    /// </summary>
    public class GraDrawToolMgr
    {
        #region 成员变量
        private static GraDrawToolMgr instance;
        private Hashtable tools = new Hashtable();
        private GraDrawTool activeDrawTool;
        #endregion

        #region 属性
        public static GraDrawToolMgr Instance
        {
            get
            {
                if (instance == null)
                    instance = new GraDrawToolMgr();
                return instance;
            }
        }

        public GraDrawTool ActiveDrawTool
        {
            get { return activeDrawTool; }
        }
        #endregion

        #region 方法
        public void AddDrawTool(GraDrawTool tool)
        {
            // The indexer assignment lets a second tool of the same Type replace the first without
            // raising an error, as Hashtable.Add would.
            tools[tool.Type] = tool;
        }

        public void SetActiveTool(GraDrawType type)
        {
            // The old tool is switched off before the new one is switched on, so it can react
            // first (SelectDrawTool drops its selection then) and ActiveStateChanged fires for it
            // first. Choosing the active type again switches that tool off and back on.
            if (activeDrawTool != null)
                activeDrawTool.IsActive = false;
            activeDrawTool = (GraDrawTool)tools[type];
            activeDrawTool.IsActive = true;
        }
        #endregion
    }
}
