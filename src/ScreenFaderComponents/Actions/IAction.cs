/*
 * An action whose Execute runs work and whose Completed flag can be read and set.
 */
namespace ScreenFaderComponents.Actions {
    public interface IAction {
        void Execute();

        bool Completed { get; set; }
    }
}
