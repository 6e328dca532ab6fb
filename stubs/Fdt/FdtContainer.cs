// Stand-in for the FDT 1.x container interface that DTMs are given.
namespace Jigfdt.Fdt100
{
    /// <summary>Container handed to a DTM.</summary>
    public interface IFdtContainer
    {
    }
}
