using System;
using System.Collections;

namespace GalroTia.Renlatec
{
	public class CategoryProximityCollection : System.Collections.CollectionBase 
	{		
		/// <summary>
		/// CategoryProximityCollection in form of CategoryProximity[].
		/// </summary>
		public virtual CategoryProximity this[ int index ] 
		{
			get 
			{
				return((CategoryProximity)(List[index]));
			}
			
			// Assigning through List runs OnValidate, so the type check applies to replacements as
			// well as to Add and Insert.
			set  
			{
				List[index] = value;
			}
			
		}
		
		/// <summary>
		/// CategoryProximity add.
		/// </summary>
		/// <param name="value">A CategoryProximity object.</param>
		public int Add( CategoryProximity value ) 
		{
			// Returns the zero-based position of the new item.
			return List.Add( value );
		}
		
		
		/// <summary>
		/// CategoryProximities indexOf.
		/// </summary>
		/// <param name="value">A CategoryProximity in form of CategoryProximity.</param>
		public int IndexOf( CategoryProximity value )
		{
			return( List.IndexOf( value ) );
		}
		
		/// <summary>
		/// Insert CategoryProximity.
		/// </summary>
		/// <param name="index">An index.</param>
		/// <param name="value">A CategoryProximity object.</param>
		public void Insert( int index, CategoryProximity value )
		{
			List.Insert( index, value );	
		}
		

		/// <summary>
		/// Remove CategoryProximity.
		/// </summary>
		/// <param name="value">A CategoryProximity object.</param> 
		public void Remove( CategoryProximity value ) 
		{
			// Through CollectionBase, removing an item that is not in the list throws
			// ArgumentException.
			List.Remove( value );
		}

		
		/// <summary>
		/// Check to see if interest exists.
		/// </summary>
		///<param name="value">A CategoryProximity object.</param>
		public bool Contains( CategoryProximity value ) 
		{
			return( List.Contains( value ) );
		}
		
		
		/// <param name="value">A value.</param>
		protected override void OnValidate(Object value)
		{
			// Exact type match, so a subclass of CategoryProximity is rejected too; a null value
			// fails at GetType.
			if (value.GetType() != System.Type.GetType("GalroTia.Renlatec.CategoryProximity"))
				throw new ArgumentException( "value must be of type CategoryProximity.", "value" );
		}

	}
}
