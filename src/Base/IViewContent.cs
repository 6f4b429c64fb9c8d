/*
 * Declares the contracts for views, forms and user controls in a WinForms host. These cover view
 * contents that expose a control and a title, document, edit, list and find forms, search and edit
 * controls, and clipboard, undo, find/replace, file-opening, command and message handlers. The
 * types connect by inheritance: IFindContent extends IViewContent, IFormEdit and IListBase build
 * on IFormDoc, IFormFind extends IListBase, and IUCEdit and IUCEditList extend IUCEditBase. A find
 * form reaches its search control through UCFind, and the two share FindName and CommandId. Only
 * members are declared here, so no state or call order is enforced.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BL.UIHelper;
using System.Data;

namespace Base
{
    /// <summary>
    /// 提供所有视图内容都必须实现的公共方法和属性。
    /// </summary>
    public interface IViewContent
    {
        /// <summary>
        /// 要显示的控件。
        /// </summary>
        Control Control { get; }

        /// <summary>
        /// 获取标题。标题可能是文件名或者GUID。
        /// </summary>
        string Title { get; }

        /// <summary>
        /// 标题改变时，出发该事件
        /// </summary>
        event EventHandler TitleChanged;

        /// <summary>
        /// 关闭资源。
        /// 这里不应该做保存操作。
        /// </summary>
        bool Close();

        /// <summary>
        /// 保存当前视图，返回操作成功的标志。
        /// 如果只有一个IsUntitled属性，其值为false，那物理文件肯定已经存在，
        /// 如果调用此方法，意味着修改过文件，需要重新保存。
        /// </summary>
        bool Save();

        /// <summary>
        /// 另存。全新文件，需要产生对话框。
        /// </summary>
        bool SaveAs();
    }
    /// <summary>
    /// 节点标准接口
    /// </summary>
    public interface IFindSet
    {
        /// <summary>
        /// Only FindName and CommandId can be set; FindFields and NodeCode are read-only here, so
        /// each implementer produces those two itself.
        /// </summary>
        string FindName
        {
            get;
            set;
        }
        string CommandId
        {
            get;
            set;
        }
        string FindFields
        {
            get;
        }
        string NodeCode
        {
            get;
        }
    }

    public interface IFormBase
    {
        void UpdateData();

        IRight RightInfo { get; }
        RightInfo CurrentModule { get; set; }
    }
    public interface IFormLoginInfo
    {
        void UpdateLoginInfo();
    }
    /// <summary>
    /// Because it extends IFormBase, every document form must also provide UpdateData, RightInfo
    /// and CurrentModule.
    /// </summary>
    public interface IFormDoc:IFormBase
    {
        /// <summary>
        /// 父窗体
        /// </summary>
        object Owner { get; set; }
        string Title { get; set; }

        void InitData();

        /// <summary>
        /// 显示窗体
        /// </summary>
        void ShowDoc();

        /// <summary>
        /// 文档对应的菜单路径,搜索方式为 要匹配的菜单文本目录用"\"分隔,如:/System/System/log/log\系统业务处理日志,若相同记录以匹配的菜单处理为准
        /// </summary>
        string ContentMenuPath { get; set; }
    }
    public interface IFormEdit : IFormDoc,IFormBase
    {
        string PK { get; set; }
        string FK { get; set; }

        /// <summary>
        /// Each loader takes an id and an action string and matches the PK or FK property.
        /// </summary>
        void LoadDataPK(string id, string saction);
        void LoadDataFK(string id, string saction);

        bool IsShowBatn { get; set; }

        bool IsDisposed { get;}

        /// <summary>
        /// This void Close is separate from IViewContent's Close, which returns a bool.
        /// </summary>
        void Close();

        void MessageToOwner();
    }
    /// <summary>
    /// Through IListBase this form also carries the document, grid-selection and list-selection
    /// members.
    /// </summary>
    public interface IFormFind : IListBase
    {
        IUCFind UCFind { get; set; }

        string CommandId { get; }

        DataGridView GridView { get; }
    }
    public interface IListBase : IFormDoc,IGridSelect, IListSelect,IFormBase
    {
        string FK { get; set; }
        /// <summary>
        /// The property has no setter, so callers add conditions to the list it returns instead of
        /// replacing the list.
        /// </summary>
        List<LZ.FindEntity> AddWhereList { get; }

       
        void LoadData(string tableName);

        /// <summary>
        /// This overload adds a foreign-key column name and value to the table name.
        /// </summary>
        void LoadData(string tableName, string fkName, string fkValue);

        string FindName { get; set; }
    }
    public interface IListSelect
    {
        string SelectedPK { get; }
        object Tag { get; }
    }
    public interface IFormDisplay
    {
        string PersistString { get;}
        WeifenLuo.WinFormsUI.Docking.DockContent DockContent { get;}
    }
    /// <summary>
    /// 搜索对象的基础接口
    /// </summary>
    public interface IUCFind
    {
        /// <summary>
        /// 搜索对应的节点名称
        /// </summary>
        string FindName { get; set; }

        /// <summary>
        /// 搜索窗体返回的数据列,用,分隔
        /// </summary>
        string FindFields { get; set; }

        /// <summary>
        /// 搜索表的id
        /// 
        /// </summary>
        string NodeCode { get; }

        void InitData();

        /// <summary>
        /// 查询附加条件
        /// </summary>
        [System.ComponentModel.Description("查询附加条件")]
        List<LZ.FindEntity> AddWhere { get; }

        void DoSearch();

        /// <summary>
        /// The table to export is passed in instead of being read from the control.
        /// </summary>
        void DoExportExcel(DataTable dt);

        string CommandId { get; set; }

    }
    /// <summary>
    /// 打开编辑窗体之后 增加一条记录 设置默认记录
    /// </summary>
    public interface IUCEditBase
    {
        string SAction { get; set; }
        LZ.LZDataAction Action { get; set; }
        bool HasData { get; set; }
        string PK { get; set; }
        string FK { get; set; }

        bool PKBindMode { get; set; }
        /// <summary>
        /// 初始化表格控件中的子项数据
        /// </summary>
        void InitData();

        void AddInit();
        void Clear();
        void ClearButFK();
        bool Validate();
        void BindData(string Id);
        string ValidateMessage { get; }

        void ReLoadData();

        void UpdateState();
    }
    public interface IUCEditList : IUCEditBase
    {
        List<LZ.IIdentifiedBase> GetList();
    }
    public interface IUCEdit : IUCEditBase
    {
        /// <summary>
        /// Add/View/Edit
        /// </summary>
        string State { get; }


        /// <summary>
        /// Overloads IUCEditBase.BindData(string), so an IUCEdit can bind either from an id or from
        /// an LZ.IDMNBase instance.
        /// </summary>
        void BindData(LZ.IDMNBase dmn);

        LZ.IIdentifiedBase GetData();
    }
    /// <summary>
    /// 提供剪切板相关操作的方法。
    /// </summary>
    public interface IClipboardHandler
    {
        bool CanPaste { get; }
        void Paste();

        bool CanCut { get; }
        void Cut();

        bool CanCopy { get; }
        void Copy();

        bool CanDelete { get; }
        void Delete();
    }
    /// <summary>
    /// 提供撤销和恢复操作的方法。
    /// </summary>
    public interface IUndoHandler
    {
        bool CanUndo { get; }
        void Undo();

        bool CanRedo { get; }
        void Redo();
    }
    /// <summary>
    /// 为对查找文本提供支持所需功能接口。
    /// </summary>
    public interface IFindContent:IViewContent
    {
        string SelectedText { get; }
        /// <summary>
        /// FindOptions is a [Flags] enum, so settings combine with bitwise OR. For example,
        /// IgnoreCase (2) | Regex (4) gives 6.
        /// </summary>
        void DoSearch(string findText, FindOptions options);
        void DoReplace(string findText, string replaceText, FindOptions options);
        /// <summary>
        /// Unlike DoReplace, which returns nothing, this method returns an int.
        /// </summary>
        int DoReplaceAll(string findText, string replaceText, FindOptions options);
        void ResetFindState();
    }
    /// <summary>
    /// 允许添加类型到OpenFile菜单。
    /// </summary>
    public interface IDisplayBinding
    {
        /// <summary>
        /// Returns the IViewContent built for the given file name.
        /// </summary>
        IViewContent OpenFile(string fileName);
    }
    /// <summary>
    /// 执行保存   删除    完善   审核 操作
    /// </summary>
    public interface IExecuteCommand
    {
         /// <summary>
         /// Each command reports its outcome as a bool.
         /// </summary>
         bool DoDeleteCommand();
         bool DoAuditCommand();
         bool DoSaveCommand();
         bool TemporarilySaveCommand();
         bool DoRetakeCommand();
    }
    /// <summary>
    /// 解析消息
    /// </summary>
    public interface IMessageParse
    {
        /// <summary>
        /// The Message is passed by ref, so changes to its fields, such as Result, reach the
        /// caller.
        /// </summary>
        void Parse(ref Message m);
    }
}
