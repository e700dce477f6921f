/*
 * Describes a dialog: its identifier, order, assembly and factory type, command panel and
 * configured flag.
 */
namespace Calbelia.StreamPoint.Core
{
    public interface IDialogInfo
    {
        object Tag { get; set; }

        string DialogId { get;}
        int Order { get; }
        string AssemblyFile { get; }
        string FactoryTypeName { get; }
        string CommandPanelName { get; }
        bool Configured { get; set; }
    }
}
