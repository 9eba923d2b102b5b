// Stands in for Microsoft.Office.Interop.Access (Access automation): the members AccessHelper calls. Access
// cannot be started here, so AccessHelper never obtains an Application (it finds no msaccess.exe to start);
// these types are only declared.
using System.Collections;
using Microsoft.Vbe.Interop;

namespace Microsoft.Office.Interop.Access
{
    /// <summary>
    /// Access's real Application interface has many more members than this one. Only the ones that
    /// are called are declared here, so code that uses any other member will not compile against
    /// this stub.
    /// </summary>
    public interface _Application { bool SysCmd(AcSysCmdAction action); }

    public interface Application : _Application
    {
        DoCmd DoCmd { get; }
        CurrentProject CurrentProject { get; }
        Forms Forms { get; }
        Reports Reports { get; }
        Modules Modules { get; }
        int hWndAccessApp();
        void SaveAsText(AcObjectType objectType, string objectName, string fileName);
        void CloseCurrentDatabase();
    }

    public interface DoCmd
    {
        void Close(AcObjectType objectType, object objectName, AcCloseSave save);
        void OpenForm(object formName, AcFormView view, object filterName, object whereCondition, AcFormOpenDataMode dataMode, AcWindowMode windowMode, object openArgs);
        void OpenReport(object reportName, AcView view, object filterName, object whereCondition, AcWindowMode windowMode, object openArgs);
        void OpenModule(object moduleName, object procedureName);
        void Quit(AcQuitOption options);
    }

    public interface CurrentProject
    {
        AllObjects AllForms { get; }
        AllObjects AllReports { get; }
        AllObjects AllMacros { get; }
        AllObjects AllModules { get; }
    }

    public interface AllObjects : IEnumerable { }

    public interface AccessObject
    {
        string Name { get; }
        bool IsLoaded { get; }
        AccessObjectProperties Properties { get; }
    }

    public interface AccessObjectProperties { AccessObjectProperty this[object item] { get; } }
    public interface AccessObjectProperty { object Value { get; } }

    public interface Forms { Form this[object item] { get; } }
    public interface Reports { Report this[object item] { get; } }
    public interface Modules { Module this[object item] { get; } }

    public interface Form
    {
        string Name { get; }
        bool HasModule { get; }
        Module Module { get; }
        string RecordSource { get; }
        string Caption { get; }
        Controls Controls { get; }
        string InputParameters { get; }
        int InsideWidth { get; }
        int InsideHeight { get; }
        int Hwnd { get; }
    }

    public interface Report
    {
        string Name { get; }
        string Caption { get; }
        string RecordSource { get; }
        Controls Controls { get; }
    }

    public interface Module
    {
        string Name { get; }
        int CountOfLines { get; }
        string get_ProcOfLine(int line, out vbext_ProcKind procKind);
        int get_ProcCountLines(string procName, vbext_ProcKind procKind);
        string this[int line, int numLines] { get; }
    }

    public interface Controls : IEnumerable { }
    public interface Children : IEnumerable { int Count { get; } object this[object index] { get; } }

    public interface Control { string Name { get; } Children Controls { get; } }
    public interface Label : Control { string Caption { get; } }
    public interface SubForm : Control { Form Form { get; } Report Report { get; } }
    public interface TextBox : Control { string StatusBarText { get; } string ControlSource { get; } }
    public interface CheckBox : Control { string StatusBarText { get; } string ControlSource { get; } }
    public interface ComboBox : Control { string StatusBarText { get; } string ControlSource { get; } }
    public interface ListBox : Control { string StatusBarText { get; } string ControlSource { get; } }
    public interface OptionButton : Control { string StatusBarText { get; } string ControlSource { get; } }
    public interface ToggleButton : Control { string StatusBarText { get; } string ControlSource { get; } }

    /// <summary>
    /// Only the values in use are declared, and they keep Access's numbers. Access also has acTable
    /// = 0 and acQuery = 1, so casting either of those numbers gives an unnamed value here.
    /// </summary>
    public enum AcObjectType { acForm = 2, acReport = 3, acMacro = 4, acModule = 5 }
    public enum AcCloseSave { acSavePrompt = 0, acSaveNo = 2 }
    public enum AcFormView { acNormal = 0, acDesign = 1 }
    public enum AcFormOpenDataMode { acFormEdit = 1, acFormReadOnly = 2 }
    public enum AcWindowMode { acWindowNormal = 0, acHidden = 1 }
    public enum AcView { acViewDesign = 1 }
    public enum AcQuitOption { acQuitSaveNone = 2 }
    public enum AcSysCmdAction { acSysCmdRuntime = 6 }
}
