/*
 * Base for map commands: the explicit ICommand members forward OnCreate to the overridable
 * OnCommandCreate, which stores the MapControl in Map, and forward OnClick to a virtual OnClick
 * that does nothing by default. Map stays null until OnCreate runs, so an OnClick override needs
 * creation to happen first.
 */
namespace NorteZa.MapControls.Tools
{    
    public abstract class CommandClass : ICommand
    {
        protected internal MapControl Map;
        protected internal System.Windows.Forms.Control _RunCommandControl;


        protected internal virtual void OnClick()
        {
            
        }

        protected virtual void OnCommandCreate(MapControl Map)
        {
            this.Map = Map;
        }

        void ICommand.OnCreate(MapControl Map)
        {
            OnCommandCreate(Map);
        }

        System.Windows.Forms.Control ICommand.RunCommandControl
        {
            get
            {
                return _RunCommandControl;
            }
            set
            {
                _RunCommandControl = value;
            }
        }

        void ICommand.OnClick()
        {
            OnClick();
        }
    }
}
