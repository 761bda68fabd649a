// Stands in for the JsonFx namespaces: src only has `using JsonFx.Json;`/`using JsonFx.Serialization;`
// lines and calls no JsonFx type, so each namespace holds one placeholder type.
namespace JsonFx.Json { internal static class Placeholder { } }
namespace JsonFx.Serialization { internal static class Placeholder { } }
