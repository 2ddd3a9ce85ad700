-- DAPlanPrueba, DADetallePlanPrueba, DAMaestroCasoPrueba, DAChecklistPrueba, DADetalleChecklistPrueba,
-- DACertificadoPrueba, DATiemposPersonalQA, DAReprogramacionRDC.

-- Test plans. Cod_Plan 0 makes a new plan; a stored key updates that plan. Returns the key.
CREATE FUNCTION sp_insertPlanPrueba("Cod_Plan" int, "Cod_RDC" int, "Avance_Real" int,
    "Avance_Planif" int, "Fec_Ini_F1" timestamp, "Fec_Fin_F1" timestamp, "Fec_Ini_F2" timestamp,
    "Fec_Fin_F2" timestamp, "Fec_Ini_F3" timestamp, "Fec_Fin_F3" timestamp, "Ava_Real_F1" int,
    "Ava_Plan_F1" int, "Ava_Real_F2" int, "Ava_Plan_F2" int, "Ava_Real_F3" int, "Ava_Plan_F3" int,
    "usuario_creacion" int, "usuario_modificacion" int)
RETURNS int LANGUAGE plpgsql AS $$
DECLARE
    clave int;
BEGIN
    UPDATE plan_prueba SET Cod_RDC = "Cod_RDC", Avance_Real = "Avance_Real",
        Avance_Planif = "Avance_Planif", Fec_Ini_F1 = "Fec_Ini_F1", Fec_Fin_F1 = "Fec_Fin_F1",
        Fec_Ini_F2 = "Fec_Ini_F2", Fec_Fin_F2 = "Fec_Fin_F2", Fec_Ini_F3 = "Fec_Ini_F3",
        Fec_Fin_F3 = "Fec_Fin_F3", Ava_Real_F1 = "Ava_Real_F1", Ava_Plan_F1 = "Ava_Plan_F1",
        Ava_Real_F2 = "Ava_Real_F2", Ava_Plan_F2 = "Ava_Plan_F2", Ava_Real_F3 = "Ava_Real_F3",
        Ava_Plan_F3 = "Ava_Plan_F3", usuario_modificacion = sp_insertPlanPrueba.usuario_modificacion
    WHERE Cod_Plan = "Cod_Plan"
    RETURNING Cod_Plan INTO clave;
    IF clave IS NULL THEN
        INSERT INTO plan_prueba (Cod_RDC, Avance_Real, Avance_Planif, Fec_Ini_F1, Fec_Fin_F1,
            Fec_Ini_F2, Fec_Fin_F2, Fec_Ini_F3, Fec_Fin_F3, Ava_Real_F1, Ava_Plan_F1, Ava_Real_F2,
            Ava_Plan_F2, Ava_Real_F3, Ava_Plan_F3, usuario_creacion, usuario_modificacion)
        VALUES ("Cod_RDC", "Avance_Real", "Avance_Planif", "Fec_Ini_F1", "Fec_Fin_F1",
            "Fec_Ini_F2", "Fec_Fin_F2", "Fec_Ini_F3", "Fec_Fin_F3", "Ava_Real_F1", "Ava_Plan_F1",
            "Ava_Real_F2", "Ava_Plan_F2", "Ava_Real_F3", "Ava_Plan_F3",
            sp_insertPlanPrueba.usuario_creacion, sp_insertPlanPrueba.usuario_modificacion)
        RETURNING Cod_Plan INTO clave;
    END IF;
    RETURN clave;
END
$$;

CREATE FUNCTION sp_Auditoria_PlanPrueba("Cod_Plan" int, "usuario_modificacion" int)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO auditoria (tabla, codigo, usuario_modificacion)
    VALUES ('plan_prueba', "Cod_Plan", sp_Auditoria_PlanPrueba.usuario_modificacion)
$$;

-- @criterio is the RDC's key; 0 gives all.
CREATE FUNCTION sp_ObtenerTodosPlanPrueba("criterio" int)
RETURNS SETOF plan_prueba LANGUAGE sql AS $$
    SELECT * FROM plan_prueba
    WHERE sp_ObtenerTodosPlanPrueba.criterio = 0 OR Cod_RDC = sp_ObtenerTodosPlanPrueba.criterio
    ORDER BY Cod_Plan
$$;

CREATE FUNCTION sp_ObtenerUnoPlanPrueba("Cod_Plan" int)
RETURNS SETOF plan_prueba LANGUAGE sql AS $$
    SELECT * FROM plan_prueba WHERE Cod_Plan = "Cod_Plan"
$$;

-- The earliest start and the latest end of the plan's tasks in @Fase.
CREATE FUNCTION sp_ObtenerFechasMaximas("CodPlan" int, "Fase" int)
RETURNS TABLE ("Fec_Ini" timestamp, "Fec_Fin" timestamp) LANGUAGE sql AS $$
    SELECT min(Fec_ini), max(Fec_Fin) FROM detalle_plan_prueba
    WHERE Cod_Plan = "CodPlan" AND Fase = "Fase"
$$;

-- A saved plan, phase, subphase and task is updated.
CREATE FUNCTION sp_insertDetallePlanPrueba("Cod_Plan" int, "Fase" int, "Cod_Subfase" int,
    "Cod_Tarea" int, "Fec_ini" timestamp, "Fec_Fin" timestamp, "Duracion" int, "Desc_Tarea" text,
    "Amb_Prueba" text, "Estado" int, "Avance_Real" int, "Avance_Planif" int, "Obs" text)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO detalle_plan_prueba (Cod_Plan, Fase, Cod_Subfase, Cod_Tarea, Fec_ini, Fec_Fin,
        Duracion, Desc_Tarea, Amb_Prueba, Estado, Avance_Real, Avance_Planif, Obs)
    VALUES ("Cod_Plan", "Fase", "Cod_Subfase", "Cod_Tarea", "Fec_ini", "Fec_Fin", "Duracion",
        "Desc_Tarea", "Amb_Prueba", "Estado", "Avance_Real", "Avance_Planif", "Obs")
    ON CONFLICT (Cod_Plan, Fase, Cod_Subfase, Cod_Tarea) DO UPDATE SET Fec_ini = EXCLUDED.Fec_ini,
        Fec_Fin = EXCLUDED.Fec_Fin, Duracion = EXCLUDED.Duracion, Desc_Tarea = EXCLUDED.Desc_Tarea,
        Amb_Prueba = EXCLUDED.Amb_Prueba, Estado = EXCLUDED.Estado,
        Avance_Real = EXCLUDED.Avance_Real, Avance_Planif = EXCLUDED.Avance_Planif, Obs = EXCLUDED.Obs
$$;

CREATE FUNCTION sp_ObtenerDetallePlanPrueba("Cod_Plan" int)
RETURNS SETOF detalle_plan_prueba LANGUAGE sql AS $$
    SELECT * FROM detalle_plan_prueba WHERE Cod_Plan = "Cod_Plan"
    ORDER BY Fase, Cod_Subfase, Cod_Tarea
$$;

-- Test case catalogue. Nro_Caso 0 makes a new case; a stored key updates it. Returns the key.
CREATE FUNCTION sp_InsertarMaestroCasoPrueba("Nro_Caso" int, "Desc_Caso" text, "Resul_Espe" text,
    "Criticidad" int, "usuario_creacion" int, "usuario_modificacion" int)
RETURNS int LANGUAGE plpgsql AS $$
DECLARE
    clave int;
BEGIN
    UPDATE maestro_caso_prueba SET Desc_Caso = "Desc_Caso", Resul_Espe = "Resul_Espe",
        Criticidad = "Criticidad", usuario_modificacion = sp_InsertarMaestroCasoPrueba.usuario_modificacion
    WHERE Nro_Caso = "Nro_Caso"
    RETURNING Nro_Caso INTO clave;
    IF clave IS NULL THEN
        INSERT INTO maestro_caso_prueba (Desc_Caso, Resul_Espe, Criticidad, usuario_creacion, usuario_modificacion)
        VALUES ("Desc_Caso", "Resul_Espe", "Criticidad", sp_InsertarMaestroCasoPrueba.usuario_creacion,
            sp_InsertarMaestroCasoPrueba.usuario_modificacion)
        RETURNING Nro_Caso INTO clave;
    END IF;
    RETURN clave;
END
$$;

CREATE FUNCTION sp_Auditoria_MaestroCasoPrueba("Nro_Caso" int, "usuario_modificacion" int)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO auditoria (tabla, codigo, usuario_modificacion)
    VALUES ('maestro_caso_prueba', "Nro_Caso", sp_Auditoria_MaestroCasoPrueba.usuario_modificacion)
$$;

-- @Nro_Caso 0 gives all.
CREATE FUNCTION sp_ObtenerMaestroCasoPrueba("Nro_Caso" int)
RETURNS SETOF maestro_caso_prueba LANGUAGE sql AS $$
    SELECT * FROM maestro_caso_prueba WHERE "Nro_Caso" = 0 OR Nro_Caso = "Nro_Caso"
    ORDER BY Nro_Caso
$$;

-- Checklists. Nro_Check 0 makes a new checklist; a stored key updates it. Returns the key.
CREATE FUNCTION sp_insertChecklistPrueba("Nro_Check" int, "Cod_RDC" int, "Cod_Aqa" int,
    "Nro_Iter" int, "usuario_creacion" int, "usuario_modificacion" int)
RETURNS int LANGUAGE plpgsql AS $$
DECLARE
    clave int;
BEGIN
    UPDATE checklist_prueba SET Cod_RDC = "Cod_RDC", Cod_Aqa = "Cod_Aqa", Nro_Iter = "Nro_Iter",
        usuario_modificacion = sp_insertChecklistPrueba.usuario_modificacion
    WHERE Nro_Check = "Nro_Check"
    RETURNING Nro_Check INTO clave;
    IF clave IS NULL THEN
        INSERT INTO checklist_prueba (Cod_RDC, Cod_Aqa, Nro_Iter, usuario_creacion, usuario_modificacion)
        VALUES ("Cod_RDC", "Cod_Aqa", "Nro_Iter", sp_insertChecklistPrueba.usuario_creacion,
            sp_insertChecklistPrueba.usuario_modificacion)
        RETURNING Nro_Check INTO clave;
    END IF;
    RETURN clave;
END
$$;

CREATE FUNCTION sp_Auditoria_ChecklistPrueba("Nro_Check" int, "usuario_modificacion" int)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO auditoria (tabla, codigo, usuario_modificacion)
    VALUES ('checklist_prueba', "Nro_Check", sp_Auditoria_ChecklistPrueba.usuario_modificacion)
$$;

-- @criterio is the RDC's key; 0 gives all.
CREATE FUNCTION sp_ObtenerTodosChecklistPrueba("criterio" int)
RETURNS SETOF checklist_prueba LANGUAGE sql AS $$
    SELECT * FROM checklist_prueba
    WHERE sp_ObtenerTodosChecklistPrueba.criterio = 0 OR Cod_RDC = sp_ObtenerTodosChecklistPrueba.criterio
    ORDER BY Nro_Check
$$;

CREATE FUNCTION sp_ObtenerUnoChecklistPrueba("Nro_Check" int)
RETURNS SETOF checklist_prueba LANGUAGE sql AS $$
    SELECT * FROM checklist_prueba WHERE Nro_Check = "Nro_Check"
$$;

CREATE FUNCTION sp_ObtenerUnoChecklistPruebaXCodRDC("CodRDC" int)
RETURNS SETOF checklist_prueba LANGUAGE sql AS $$
    SELECT * FROM checklist_prueba WHERE Cod_RDC = "CodRDC" ORDER BY Nro_Iter, Nro_Check
$$;

-- A saved checklist and case number is updated.
CREATE FUNCTION sp_insertDetalleChecklistPrueba("Nro_Check" int, "Nro_Caso" int,
    "Fecha_Prueba" timestamp, "Desc_Caso" text, "Datos_Prueba" text, "Resul_Espe" text,
    "Criticidad" int, "Estado" int, "Obs" text, "Ruta_Doc_Pruebas" text)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO detalle_checklist_prueba (Nro_Check, Nro_Caso, Fecha_Prueba, Desc_Caso,
        Datos_Prueba, Resul_Espe, Criticidad, Estado, Obs, Ruta_Doc_Pruebas)
    VALUES ("Nro_Check", "Nro_Caso", "Fecha_Prueba", "Desc_Caso", "Datos_Prueba", "Resul_Espe",
        "Criticidad", "Estado", "Obs", "Ruta_Doc_Pruebas")
    ON CONFLICT (Nro_Check, Nro_Caso) DO UPDATE SET Fecha_Prueba = EXCLUDED.Fecha_Prueba,
        Desc_Caso = EXCLUDED.Desc_Caso, Datos_Prueba = EXCLUDED.Datos_Prueba,
        Resul_Espe = EXCLUDED.Resul_Espe, Criticidad = EXCLUDED.Criticidad,
        Estado = EXCLUDED.Estado, Obs = EXCLUDED.Obs, Ruta_Doc_Pruebas = EXCLUDED.Ruta_Doc_Pruebas
$$;

CREATE FUNCTION sp_ObtenerDetalleChecklistPrueba("Nro_Check" int)
RETURNS SETOF detalle_checklist_prueba LANGUAGE sql AS $$
    SELECT * FROM detalle_checklist_prueba WHERE Nro_Check = "Nro_Check" ORDER BY Nro_Caso
$$;

-- Certificates. Cod_Certi 0 makes a new certificate; a stored key updates it.
CREATE FUNCTION sp_insertCertificadoPrueba("Cod_Certi" int, "Cod_RDC" int, "Desc_Certi" text,
    "Tipo_Prueba" int, "Resultado" text, "Fec_Certi" timestamp, "Obs_Ries" text,
    "usuario_creacion" int, "usuario_modificacion" int)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE certificado_prueba SET Cod_RDC = "Cod_RDC", Desc_Certi = "Desc_Certi",
        Tipo_Prueba = "Tipo_Prueba", Resultado = "Resultado", Fec_Certi = "Fec_Certi",
        Obs_Ries = "Obs_Ries", usuario_modificacion = sp_insertCertificadoPrueba.usuario_modificacion
    WHERE Cod_Certi = "Cod_Certi";
    IF NOT FOUND THEN
        INSERT INTO certificado_prueba (Cod_RDC, Desc_Certi, Tipo_Prueba, Resultado, Fec_Certi,
            Obs_Ries, usuario_creacion, usuario_modificacion)
        VALUES ("Cod_RDC", "Desc_Certi", "Tipo_Prueba", "Resultado", "Fec_Certi", "Obs_Ries",
            sp_insertCertificadoPrueba.usuario_creacion, sp_insertCertificadoPrueba.usuario_modificacion);
    END IF;
END
$$;

CREATE FUNCTION sp_Auditoria_CertificadoPrueba("Cod_Certi" int, "usuario_modificacion" int)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO auditoria (tabla, codigo, usuario_modificacion)
    VALUES ('certificado_prueba', "Cod_Certi", sp_Auditoria_CertificadoPrueba.usuario_modificacion)
$$;

-- @criterio is the RDC's key; 0 gives all.
CREATE FUNCTION sp_ObtenerTodosCertificadoPrueba("criterio" int)
RETURNS SETOF certificado_prueba LANGUAGE sql AS $$
    SELECT * FROM certificado_prueba
    WHERE sp_ObtenerTodosCertificadoPrueba.criterio = 0 OR Cod_RDC = sp_ObtenerTodosCertificadoPrueba.criterio
    ORDER BY Cod_Certi
$$;

CREATE FUNCTION sp_ObtenerUnoCertificadoPrueba("Cod_Certi" int)
RETURNS SETOF certificado_prueba LANGUAGE sql AS $$
    SELECT * FROM certificado_prueba WHERE Cod_Certi = "Cod_Certi"
$$;

-- Per RDC certified in the range: the calendar days from its QA hand-off (rdc.Fec_Env_QA) to its
-- last certificate in the range; null while it has no hand-off date.
CREATE FUNCTION sp_ReporteDiasAtencionQA("Fecha_ini" timestamp, "Fecha_fin" timestamp)
RETURNS TABLE ("Cod_Rdc" int, "Asunto_Rdc" text, "Fec_Env_QA" timestamp, "Fec_Certi" timestamp,
    "Dias_Atencion" int) LANGUAGE sql AS $$
    SELECT r.Cod_Rdc, r.Asunto_Rdc, r.Fec_Env_QA, max(c.Fec_Certi),
        max(c.Fec_Certi)::date - r.Fec_Env_QA::date
    FROM certificado_prueba c JOIN rdc r ON r.Cod_Rdc = c.Cod_RDC
    WHERE c.Fec_Certi BETWEEN "Fecha_ini" AND "Fecha_fin"
    GROUP BY r.Cod_Rdc
    ORDER BY r.Cod_Rdc
$$;

-- QA staff task times. Cod_Tarea 0 makes a new task; a stored key updates it. Returns the key.
CREATE FUNCTION sp_InsertarTiemposPersonalQA("Cod_Tarea" int, "Cod_Aqa" int, "Desc_Tarea" text,
    "Fec_ini" timestamp, "Fec_fin" timestamp, "Tipo_Tarea" int, "usuario_creacion" int,
    "usuario_modificacion" int)
RETURNS int LANGUAGE plpgsql AS $$
DECLARE
    clave int;
BEGIN
    UPDATE tiempos_personal_qa SET Cod_Aqa = "Cod_Aqa", Desc_Tarea = "Desc_Tarea",
        Fec_ini = "Fec_ini", Fec_fin = "Fec_fin", Tipo_Tarea = "Tipo_Tarea",
        usuario_modificacion = sp_InsertarTiemposPersonalQA.usuario_modificacion
    WHERE Cod_Tarea = "Cod_Tarea"
    RETURNING Cod_Tarea INTO clave;
    IF clave IS NULL THEN
        INSERT INTO tiempos_personal_qa (Cod_Aqa, Desc_Tarea, Fec_ini, Fec_fin, Tipo_Tarea,
            usuario_creacion, usuario_modificacion)
        VALUES ("Cod_Aqa", "Desc_Tarea", "Fec_ini", "Fec_fin", "Tipo_Tarea",
            sp_InsertarTiemposPersonalQA.usuario_creacion, sp_InsertarTiemposPersonalQA.usuario_modificacion)
        RETURNING Cod_Tarea INTO clave;
    END IF;
    RETURN clave;
END
$$;

CREATE FUNCTION sp_Auditoria_TiemposPersonalQA("Cod_Tarea" int, "usuario_modificacion" int)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO auditoria (tabla, codigo, usuario_modificacion)
    VALUES ('tiempos_personal_qa', "Cod_Tarea", sp_Auditoria_TiemposPersonalQA.usuario_modificacion)
$$;

-- Returns how many tasks it removed.
CREATE FUNCTION sp_DeleteTiemposPersonalQA("Cod_Tarea" int)
RETURNS int LANGUAGE sql AS $$
    WITH borradas AS (DELETE FROM tiempos_personal_qa WHERE Cod_Tarea = "Cod_Tarea" RETURNING 1)
    SELECT count(*)::int FROM borradas
$$;

-- @Cod_Tarea and @Cod_Aqa 0 give all; a task is listed when its dates overlap the range.
CREATE FUNCTION sp_ObtenerTodosTiemposPersonalQA("Cod_Tarea" int, "Cod_Aqa" int,
    "Fec_ini" timestamp, "Fec_fin" timestamp)
RETURNS SETOF tiempos_personal_qa LANGUAGE sql AS $$
    SELECT * FROM tiempos_personal_qa
    WHERE ("Cod_Tarea" = 0 OR Cod_Tarea = "Cod_Tarea") AND ("Cod_Aqa" = 0 OR Cod_Aqa = "Cod_Aqa")
      AND Fec_ini <= "Fec_fin" AND Fec_fin >= "Fec_ini"
    ORDER BY Fec_ini, Cod_Tarea
$$;

-- Reschedulings. Cod_Rep 0 makes a new one; a stored key updates it.
CREATE FUNCTION sp_InsertarReprogramacionRDC("Cod_Rep" int, "Cod_RDC" int, "Cod_AQA" int,
    "Total_Dias" int, "Fec_MaxRDC" timestamp, "Fec_Ini_Amb" timestamp, "Fec_Fin_Amb" timestamp,
    "Fec_Ini_Pqa" timestamp, "Fec_Fin_Pqa" timestamp, "Fec_Ini_Pusu" timestamp,
    "Fec_Fin_Pusu" timestamp, "Fec_Ini_pp" timestamp, "Fec_Fin_pp" timestamp,
    "Fec_Nvo_Comp" timestamp, "Id_Mot" int, "usuario_creacion" int, "usuario_modificacion" int)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE reprogramacion_rdc SET Cod_RDC = "Cod_RDC", Cod_AQA = "Cod_AQA",
        Total_Dias = "Total_Dias", Fec_MaxRDC = "Fec_MaxRDC", Fec_Ini_Amb = "Fec_Ini_Amb",
        Fec_Fin_Amb = "Fec_Fin_Amb", Fec_Ini_Pqa = "Fec_Ini_Pqa", Fec_Fin_Pqa = "Fec_Fin_Pqa",
        Fec_Ini_Pusu = "Fec_Ini_Pusu", Fec_Fin_Pusu = "Fec_Fin_Pusu", Fec_Ini_pp = "Fec_Ini_pp",
        Fec_Fin_pp = "Fec_Fin_pp", Fec_Nvo_Comp = "Fec_Nvo_Comp", Id_Mot = "Id_Mot",
        usuario_modificacion = sp_InsertarReprogramacionRDC.usuario_modificacion
    WHERE Cod_Rep = "Cod_Rep";
    IF NOT FOUND THEN
        INSERT INTO reprogramacion_rdc (Cod_RDC, Cod_AQA, Total_Dias, Fec_MaxRDC, Fec_Ini_Amb,
            Fec_Fin_Amb, Fec_Ini_Pqa, Fec_Fin_Pqa, Fec_Ini_Pusu, Fec_Fin_Pusu, Fec_Ini_pp,
            Fec_Fin_pp, Fec_Nvo_Comp, Id_Mot, usuario_creacion, usuario_modificacion)
        VALUES ("Cod_RDC", "Cod_AQA", "Total_Dias", "Fec_MaxRDC", "Fec_Ini_Amb", "Fec_Fin_Amb",
            "Fec_Ini_Pqa", "Fec_Fin_Pqa", "Fec_Ini_Pusu", "Fec_Fin_Pusu", "Fec_Ini_pp",
            "Fec_Fin_pp", "Fec_Nvo_Comp", "Id_Mot", sp_InsertarReprogramacionRDC.usuario_creacion,
            sp_InsertarReprogramacionRDC.usuario_modificacion);
    END IF;
END
$$;

CREATE FUNCTION sp_Auditoria_ReprogramacionRDC("Cod_Rep" int, "usuario_modificacion" int)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO auditoria (tabla, codigo, usuario_modificacion)
    VALUES ('reprogramacion_rdc', "Cod_Rep", sp_Auditoria_ReprogramacionRDC.usuario_modificacion)
$$;

-- @criterio is the RDC's key; 0 gives all.
CREATE FUNCTION sp_ObtenerTodosReprogramacionRDC("criterio" int)
RETURNS SETOF reprogramacion_rdc LANGUAGE sql AS $$
    SELECT * FROM reprogramacion_rdc
    WHERE sp_ObtenerTodosReprogramacionRDC.criterio = 0 OR Cod_RDC = sp_ObtenerTodosReprogramacionRDC.criterio
    ORDER BY Cod_Rep
$$;

CREATE FUNCTION sp_ObtenerMotivosReprogramacion()
RETURNS SETOF motivo_reprogramacion LANGUAGE sql AS $$
    SELECT * FROM motivo_reprogramacion ORDER BY Id_Mot
$$;

CREATE FUNCTION sp_ObtenerUnoReprogramacionRDC("Cod_Rep" int)
RETURNS SETOF reprogramacion_rdc LANGUAGE sql AS $$
    SELECT * FROM reprogramacion_rdc WHERE Cod_Rep = "Cod_Rep"
$$;

-- The reschedulings whose new commitment date falls in the range, with their reason.
CREATE FUNCTION sp_ReporteReprogramacionRDC("Fecha_ini" timestamp, "Fecha_fin" timestamp)
RETURNS TABLE ("Cod_Rep" int, "Cod_RDC" int, "Cod_AQA" int, "Total_Dias" int,
    "Fec_MaxRDC" timestamp, "Fec_Nvo_Comp" timestamp, "Id_Mot" int, "Desc_Mot" text)
LANGUAGE sql AS $$
    SELECT r.Cod_Rep, r.Cod_RDC, r.Cod_AQA, r.Total_Dias, r.Fec_MaxRDC, r.Fec_Nvo_Comp, r.Id_Mot,
        m.Desc_Mot
    FROM reprogramacion_rdc r LEFT JOIN motivo_reprogramacion m ON m.Id_Mot = r.Id_Mot
    WHERE r.Fec_Nvo_Comp BETWEEN "Fecha_ini" AND "Fecha_fin"
    ORDER BY r.Fec_Nvo_Comp, r.Cod_Rep
$$;
