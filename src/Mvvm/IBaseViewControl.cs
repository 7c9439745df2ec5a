/*
 * Extends the view-model contract with displayed content and hooks for showing and exiting.
 */
namespace DalveTro.Mvvm
{
    public interface IBaseViewControl : IBaseViewModel
    {
        public object Content { get; set; }
        public void OnExit();
        public void OnShow();
    }
}
