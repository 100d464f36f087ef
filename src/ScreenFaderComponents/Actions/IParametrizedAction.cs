/*
 * Like IAction, but Execute takes a variable list of untyped arguments.
 */
namespace ScreenFaderComponents.Actions {
    public interface IParametrizedAction {
        void Execute(params object[] args);

        bool Completed { get; set; }
    }
}
