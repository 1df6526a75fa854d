using System.Windows.Forms;

namespace Properties
{
    /// <summary>
    /// Panel base de las pantallas de propiedades de los módulos
    /// </summary>
    public abstract class PropertiesPanel : UserControl
    {
        /// <summary>
        /// Base for the module property panels; subclasses override both Properties and
        /// UpdateProperties, since the base versions always throw PropertiesException.
        /// </summary>
        public virtual iProperty Properties
        {
            get { throw new PropertiesException("This property can't be called"); }
        }

        public virtual void UpdateProperties()
        {
            throw new PropertiesException("This property can't be called");
        }

        protected PropertiesPanel()
        {
        }
    }
}
