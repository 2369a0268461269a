using System;
using translator.domains;
using translator.sources;
using translator.sources.impl;

namespace translator.domain.cdxml
{
   /// <summary> This class represnet an CDXMLDomain to verify the sources</summary>
   public class CDXMLDomainVerifier : IDomainVerifier
   {
      /// <summary> Verify if the source can be parsed by this domain </summary> 
      /// <param name="sourceToParse">This source represent the origin to verify </param> 
      /// <return> TRUE if this domain support(can parse) this source, FALSE otherwise </return>
      public bool IsDomainSupported(ISource sourceToParse)
      {
         bool domainSupported = false;
         // File sources are accepted by name suffix only, and only in all-lower or all-upper case.
         // Any stream source is accepted without checking its content.
         if (sourceToParse is FileImpl)
         {
            FileImpl fileSource = (FileImpl) sourceToParse;
            // The check is an ordinal suffix test without a dot, so any name ending in those
            // letters passes.
            if (fileSource.Name.EndsWith("cdxml") || fileSource.Name.EndsWith("CDXML"))
            {
               domainSupported = true;
            }
            else
            {
               domainSupported = false;
            }
            
         }
         else if(sourceToParse is StreamImpl)
         {
            domainSupported = true;
         }
         return domainSupported;
      }
   }
}
