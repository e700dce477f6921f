// Product information of every StreamPoint assembly, from 013's ProductInfo.
using System.Reflection;
using Calbelia.StreamPoint;

[assembly: AssemblyVersion(ProductInfo.Version)]
[assembly: AssemblyFileVersion(ProductInfo.Version)]
[assembly: AssemblyCompany(ProductInfo.Company)]
[assembly: AssemblyProduct(ProductInfo.Product)]
[assembly: AssemblyCopyright(ProductInfo.Copyright)]
[assembly: AssemblyTrademark(ProductInfo.Trademark)]
[assembly: AssemblyConfiguration(ProductInfo.Configuration)]
