// Placeholders for the C++ runtime types named by Module's externs that no job calls.
namespace std {
    /// <summary>
    /// Each of these structs is empty, with no fields or methods.
    /// </summary>
    internal struct m { }
    internal struct k { }
    internal struct j { }
    internal struct o { }
    internal struct f { }
    internal struct u { }
    internal struct p { }
    internal struct d { }
    internal struct e { }
    internal struct locale { }
    internal struct ios_base { }
    internal struct logic_error { }
    internal struct length_error { }
    /// <summary>
    /// ba nests only sentry, while bg, bh and bi each nest both sentry and _Sentry_base, all of
    /// them empty as well.
    /// </summary>
    internal struct ba { internal struct sentry { } }
    internal struct bg { internal struct sentry { } internal struct _Sentry_base { } }
    internal struct bh { internal struct sentry { } internal struct _Sentry_base { } }
    internal struct bi { internal struct sentry { } internal struct _Sentry_base { } }
}
