/*
 * A set of read-write on/off switches that choose which details go into generated web service
 * reference topics. They are grouped by the kind of item they cover: attributes, complex types,
 * content models, elements, enumerations, methods, services and simple types. A few further
 * switches cover nested elements and object prefixes, and the last group covers omitting and
 * merging topics. The interface holds no defaults and no rules between switches, so each one is
 * set and read on its own.
 */
namespace Jaltetor.TechWriter.WebService {
	/// <summary>
	/// Interface for setting which information to include in web service topics.
	/// </summary>
	public interface IWebServiceReferenceSettings {


		/// <summary>
		/// Each attribute switch controls one detail of an attribute entry; none of them depends on
		/// another.
		/// </summary>
		bool IncludeAttributeComments { get; set; }

		bool IncludeAttributeDefault { get; set; }

		bool IncludeAttributeEnumerations { get; set; }

		bool IncludeAttributeReferences { get; set; }	

		bool IncludeAttributeRemarks { get; set; }

		bool IncludeAttributeRequired { get; set; }

		bool IncludeAttributeRestrictions { get; set; }

		bool IncludeAttributeType { get; set; }



		bool IncludeComplexTypeBaseType { get; set; }

		bool IncludeComplexTypeComments { get; set; }

		bool IncludeComplexTypeReferences { get; set; }

		bool IncludeComplexTypeRemarks { get; set; }



		bool IncludeContentModelComments { get; set; }

		bool IncludeContentModelCompositor { get; set; }

		bool IncludeContentModelOccurs { get; set; }

		bool IncludeContentModelType { get; set; }


		bool IncludeElementComments { get; set; }
		
		bool IncludeElementEnumerations { get; set; }	
		
		bool IncludeElementExample { get; set; }
		
		bool IncludeElementNillable { get; set; }	
		
		bool IncludeElementReferences { get; set; }
		
		bool IncludeElementRemarks { get; set; }
		
		bool IncludeElementRestrictions { get; set; }	
		
		bool IncludeElementType { get; set; }



		bool IncludeEnumerationComments { get; set; }


		bool IncludeMethodAction { get; set; }

		bool IncludeMethodComments { get; set; }

		bool IncludeMethodExample { get; set; }

		bool IncludeMethodFaults { get; set; }

		bool IncludeMethodRemarks { get; set; }

		bool IncludeMethodStyle { get; set; }

		bool IncludeMethodUse { get; set; }



		bool IncludeNestedElements { get; set; }


		bool IncludePrefixOnObjects { get; set; }



		bool IncludeServiceComments { get; set; }
		
		bool IncludeServiceRemarks { get; set; }
		
		bool IncludeServiceStyle { get; set; }
		
		bool IncludeServiceType { get; set; }



		bool IncludeSimpleTypeBaseType { get; set; }
		
		bool IncludeSimpleTypeComments { get; set; }
		
		bool IncludeSimpleTypeEnumerations { get; set; }	
		
		bool IncludeSimpleTypeReferences { get; set; }
		
		bool IncludeSimpleTypeRemarks { get; set; }
		
		bool IncludeSimpleTypeRestrictions { get; set; }	


		/// <summary>
		/// These switches act on whole topics rather than on the details inside them, and nothing
		/// here stops omit and merge from both being set.
		/// </summary>
		bool OmitAttributeTopics { get; set; }

		bool MergeAttributeTopics { get; set; }

		bool MergeComplexTypeTopics { get; set; }

		bool MergeElementTopics { get; set; }

		bool MergeMethodTopics { get; set; }

		bool MergeSimpleTypeTopics { get; set; }

	}
}
