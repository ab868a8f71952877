// Stand-in for the Google2u spreadsheet exporter's row interface, which its generated rows
// implement.
namespace Google2u {
    public interface IGoogle2uRow { }
}
