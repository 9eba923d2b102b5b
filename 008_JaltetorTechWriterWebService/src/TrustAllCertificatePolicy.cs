/*
 * Certificate policy that, despite its name, accepts a server certificate only when the reported
 * problem code is zero.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Jaltetor.TechWriter.WebService {
	public class TrustAllCertificatePolicy : System.Net.ICertificatePolicy {

		public TrustAllCertificatePolicy() {}
		public bool CheckValidationResult(ServicePoint sp, X509Certificate cert,
			WebRequest req, int problem) 
		{
			return problem == 0; 
		}
	
	}
}
