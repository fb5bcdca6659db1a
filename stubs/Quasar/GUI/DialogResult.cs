// Stand-in for the engine's dialog result: the answer chosen. OK, Yes and Selection1 all name the
// first option of a dialog; the second option and a cancel (B) give other values.
namespace Quasar.GUI
{
    public enum DialogResult
    {
        OK = 0,
        Yes = 0,
        Selection1 = 0,
    }
}
