/*
 * Sketches an adapter pattern. A factory maps an object and a requested interface type to an
 * adapter object, and a plug-in registers that factory with the platform's adapter manager for the
 * File type. Callers such as PropertyView and PlugIn.Use ask an object for an IPropertySource and
 * read its EditableValue, treating a null adapter as no result. InadequateAdaptable and
 * NonAdaptable show the two ways such a lookup yields nothing.
 */
using System;
using NUnit.Framework;
            
namespace Calbelia.ExtensionInterface
{                
	// The sample classes // BEGIN.
	public class FileAdapterFactory : IAdapterFactory
	{
		public Type[] Adapters
		{
			get
			{
				// Each get builds a new array, so a caller that changes it does not affect later
				// calls.
				Type[] adapters =
				{
					typeof( IPropertySource )
				};

				return adapters;
			}
		}

		public object GetAdapter( object obj, Type adapter )
		{
			if( adapter.Equals( typeof( IPropertySource ) ) )
			{
				// The cast throws InvalidCastException when obj is not an IFile.
				return new FilePropertySourceAdapter( ( IFile ) obj );
			}
            
			// Any requested type other than IPropertySource gets no adapter.
			return null;
		}
	}

	public class FilePropertySourceAdapter : IPropertySource
	{
		public FilePropertySourceAdapter( IFile source )
		{
			m_source = source;
		}
        
		public object EditableValue
		{
			get { return m_source.Name; }
		}

		private IFile m_source = null;
	}

	public class PlugIn
	{
		#region Public functions
		#region Init
		public void Init()
		{
			IAdapterManager manager = Platform.AdapterManager;
			IAdapterFactory factory = new FileAdapterFactory();
			manager.RegisterAdapters( factory, typeof( File ) );
		}
		#endregion

        public string Use( string fileName )
        {
            File file = new File( fileName );

            IPropertySource adapter = 
                (IPropertySource)file.GetAdapter( typeof( IPropertySource ) );

            if( adapter != null )
            {
                return (string) adapter.EditableValue;
            }

            return null;
        }

		#endregion
	}

	public class PropertySourceAdapter : IPropertySource
	{
		public PropertySourceAdapter( object source )
		{
			m_source = source;
		}

		public object EditableValue
		{
			get { return ( ( Adaptable ) m_source ).Name; }
		}

		private object m_source = null;
	}

	public class PropertyView
	{
		public IPropertySource GetPropertySource( object obj )
		{
			if( obj is IAdaptable )
			{
				IAdaptable adaptable = obj as IAdaptable;
				object adapter = adaptable.GetAdapter( typeof( IPropertySource ) );
				// A null adapter passes through as null, but a non-null adapter of another type
				// makes this cast throw.
				return ( IPropertySource ) adapter;
			}
			else
			{
				return null;
			}
		}
	}
	// The sample classes // END.

	public class InadequateAdaptable : IAdaptable
	{
		public object GetAdapter( Type adapter )
		{
			return null;
		}
	}

	public class NonAdaptable
	{
	}
}
