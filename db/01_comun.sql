-- CommonDA: the name check and the lookups.

-- @Tipo names the kind of record: 'Perfil' (its name, keyed by @Id) or 'Usuario' (its login,
-- keyed by @IdUsuario). The record being edited does not count against its own name.
CREATE FUNCTION ValidarNombre("Id" uuid, "IdUsuario" int, "Nombre" text, "Tipo" text, OUT "IsValid" boolean)
LANGUAGE sql AS $$
    SELECT CASE lower("Tipo")
        WHEN 'perfil' THEN NOT EXISTS (
            SELECT 1 FROM perfil
            WHERE lower(Nombre) = lower("Nombre") AND PerfilId IS DISTINCT FROM "Id")
        WHEN 'usuario' THEN NOT EXISTS (
            SELECT 1 FROM usuario
            WHERE lower(Login) = lower("Nombre") AND UsuarioId IS DISTINCT FROM "IdUsuario")
        ELSE true
    END
$$;

CREATE FUNCTION ObtenerDepartamentos()
RETURNS SETOF departamento LANGUAGE sql AS $$
    SELECT * FROM departamento ORDER BY Nombre
$$;

CREATE FUNCTION ObtenerProvincias("DepartamentoId" uuid)
RETURNS SETOF provincia LANGUAGE sql AS $$
    SELECT * FROM provincia WHERE DepartamentoId = "DepartamentoId" ORDER BY Nombre
$$;

CREATE FUNCTION ObtenerDistritos("ProvinciaId" uuid)
RETURNS SETOF distrito LANGUAGE sql AS $$
    SELECT * FROM distrito WHERE ProvinciaId = "ProvinciaId" ORDER BY Nombre
$$;

-- @criterio matches the currency anywhere, case-insensitively; null or empty gives all.
CREATE FUNCTION sp_ObtenerTodosTipoCambios("criterio" text)
RETURNS SETOF tipo_cambio LANGUAGE sql AS $$
    SELECT * FROM tipo_cambio
    WHERE coalesce("criterio", '') = '' OR Moneda ILIKE '%' || "criterio" || '%'
    ORDER BY Fecha DESC, Moneda
$$;
